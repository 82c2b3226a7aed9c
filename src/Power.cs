using UnityEngine;
using System;
using System.Globalization;
using cargame;

/// <summary>
/// Power spent on races. It refills by one every REFILL_MINUTES up to POWER_MAX, timed from the
/// saved update time, so time spent with the game closed counts too.
/// </summary>
public class Power
{
    private const int RACE_COST = 1;
    private const int REFILL_MINUTES = 10;

    public Power()
    {
        Refill();
        TimerManager.Instance.AddOnUpdate(Refill);
    }

    public bool IsEnough()
    {
        return GetPower() >= RACE_COST;
    }

    /// <summary>
    /// Spending from full starts the refill time from now.
    /// </summary>
    public void Minus()
    {
        if (GetPower() >= GetMax()) {
            SetUpdateTime(DateTime.Now);
        }
        MyGame.data.ConsumeCurrency(CurrencyID.POWER, RACE_COST);
    }

    public string Show()
    {
        return GetPower() + "/" + GetMax();
    }

    private int GetPower()
    {
        return MyGame.data.GetCurrency(CurrencyID.POWER);
    }

    private int GetMax()
    {
        return MyGame.consts.GetData().POWER_MAX;
    }

    /// <summary>
    /// Adds one power for each whole REFILL_MINUTES since the update time, up to the maximum, and
    /// moves the update time on by as much.
    /// </summary>
    private void Refill()
    {
        int power = GetPower();
        int max = GetMax();
        if (power >= max) {
            return;
        }

        DateTime updateTime = DateTime.Parse(MyGame.data.GetPowerUpdateTime(TimerManager.DataType.POWER), CultureInfo.InvariantCulture);
        TimeSpan span = TimerManager.Instance.GetSpan(DateTime.Now, updateTime);
        int count = (int)(span.TotalMinutes / REFILL_MINUTES);
        if (count > 0) {
            MyGame.data.AddCurrency(CurrencyID.POWER, Math.Min(count, max - power));
            SetUpdateTime(updateTime.AddMinutes(count * REFILL_MINUTES));
        }
    }

    private void SetUpdateTime(DateTime time)
    {
        MyGame.data.SetPowerUpdateTime(TimerManager.DataType.POWER, time.ToString(CultureInfo.InvariantCulture));
    }
}
