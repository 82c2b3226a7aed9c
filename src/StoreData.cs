using UnityEngine;
using System.IO;

using cargame;

/// <summary>
/// One section of the saved progress, kept in its own file under persistentDataPath.
/// </summary>
public abstract class StoreData
{
    private string fileName;
    private bool isDirty;

    protected StoreData(string fileName)
    {
        this.fileName = fileName;
    }

    /// <summary>
    /// Sets the defaults of a new game. It runs before Load, which overwrites what the file holds.
    /// </summary>
    public abstract void Init();

    public abstract void DoLoad(BinaryReader br);

    public abstract void DoSave(BinaryWriter bw);

    public virtual void ResetNewDay()
    {

    }

    public void Load()
    {
        byte[] data = Archive.Read(fileName);
        if (data != null) {
            using (BinaryReader br = new BinaryReader(new MemoryStream(data))) {
                DoLoad(br);
            }
        }
    }

    public void SetDirty()
    {
        isDirty = true;
    }

    public void AutoSave()
    {
        if (!isDirty) {
            return;
        }

        byte[] data;
        using (MemoryStream ms = new MemoryStream()) {
            using (BinaryWriter bw = new BinaryWriter(ms)) {
                DoSave(bw);
                bw.Flush();
                data = ms.ToArray();
            }
        }
        Archive.Save(fileName, data);

        isDirty = false;
    }
}
