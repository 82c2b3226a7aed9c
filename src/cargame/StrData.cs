/*
 * Holds the localized string table as static state, loaded from the game database by init, which
 * must run before any GetStr call. Strings are addressed by the numeric value of an STR id. The
 * overloads that take arguments use the stored text as the string.Format pattern.
 */
using UnityEngine;
using System.Text;

namespace cargame
{
	public class StrData
    {
        private static string allCharacters;

        private static string[] strData;
		
		public StrData()
		{
		}

        public static void init()
        {
            strData = MyGame.GameDB.strTable;
            // Builds the character cache right away, while the table is freshly loaded.
            getAllCharacters();
        }

		public static string GetStr(STR index)
		{
			return strData[(int)index];
		}

		/// <summary>
		/// If the stored text uses a placeholder above {0}, string.Format throws FormatException,
		/// since only one argument is given.
		/// </summary>
		public static string GetStr(STR index, object value)
		{
			string str = strData[(int)index];
			str        = string.Format(str, value);
			return str;
		}

        public static string GetStr(STR index, object value, object value2)
        {
            string str = strData[(int)index];
            str        = string.Format(str, value, value2);
            return str;
        }

        /// <summary>
        /// Collects each distinct character used in the table, in first-seen order. It then appends
        /// a fixed set of Latin letters, digits, and ASCII and full-width punctuation. The result
        /// is cached after the first call and logged as a warning. The appended set is not checked
        /// for duplicates against the table characters.
        /// </summary>
        public static string getAllCharacters()
        {
            if (allCharacters == null){
                StringBuilder sb = new StringBuilder();

                foreach (string data in strData){
                    for (int i = 0; i < data.Length; i++) {
                        char c = data[i];
                        if (sb.ToString().IndexOf(c.ToString()) == -1) {
                            sb.Append(c);
                        }
                    }
                }

                sb.Append("1234567890asdfghjklqwertyuiopzxcvbnmQWERTYUIOPASDFGHJKLZXCVBNM!@#$%^&*()_+{}|\":<>?,./;'[]\\=-`~~！@#￥%……&*（）——+=-~·{}|【】、：“；‘《》？，。/");
                allCharacters = sb.ToString();

                Debug.LogWarning(">>>" + allCharacters);
            }
            return allCharacters;
        }
    }
}
