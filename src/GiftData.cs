/*
 * Decides when the next free gift may be opened. The wait, in seconds, comes from a table indexed
 * by how many gifts were opened since the last daily reset; a separate table applies on the
 * player's first day. The open count and last-open time are kept in LocalDataManager.
 * CheckResetData zeroes the count once per calendar day, from 04:00 on, so the waits start again
 * at the short end of the table.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

public class GiftData
{
    /// <summary>
    /// Waits in seconds. Index 0 is 0, so the first open after a reset has no wait.
    /// </summary>
    private int[] m_GetGiftDurationFirst = new int[]{ 0, 180, 300, 1800, 21600 };
    private int[] m_GetGiftDuration = new int[]{ 0, 180, 1800, 21600 };

    private int m_ResetHour = 3;

    public GiftData()
    {
        
    }

    public void CheckResetData()
    {
        long preTime = LocalDataManager.Instance.GetResetGiftDataTime();

        var lastReset = new System.DateTime(preTime);
        var now = System.DateTime.Now;

        if (now.Year > lastReset.Year || now.Month > lastReset.Month || now.Day > lastReset.Day)
        {
            // With m_ResetHour at 3, the hour must be 4 or later. A check at 02:30 on a new day
            // leaves the count, and the next check after 04:00 resets it.
            if(now.Hour > m_ResetHour)
            {
                Reset();
                LocalDataManager.Instance.SetResetGiftDataTime(now.Ticks);
            }
        }
    }

    public void Reset()
    {
        LocalDataManager.Instance.SetOpenGiftTimes(0);
    }

    public int GetNextOpenDuration()
    {
        int[] duration;
        if (GameDataManager.Instance.IsFirstDay())
        {
            duration = m_GetGiftDurationFirst;
        }
        else
        {
            duration = m_GetGiftDuration;
        }

        int times = LocalDataManager.Instance.GetOpenGiftTimes();
        // Past the end the last entry repeats. Example: count 2 on the first day gives 300, and
        // count 9 on a later day gives 21600.
        return times >= duration.Length? duration[duration.Length -1] : duration[times];
    }

    public bool CanGetGift()
    {
        ulong preOpenGiftTime = (ulong)LocalDataManager.Instance.GetOpenGiftTime();

        ulong now = (ulong)System.DateTime.Now.Ticks;


        int duration = GetNextOpenDuration();

        // Seconds × 10,000,000 gives ticks. A never-written open time of 0 makes the elapsed value
        // the whole tick count, so the first gift passes.
        bool result = (now - preOpenGiftTime) >= (ulong)duration * 10000000;

        if (result)
        {
            // The reset runs only after a passing check, so the duration above came from the count
            // before any reset.
            CheckResetData();
        }

        return result;
    }

    public int GetNextOpenLeftTime()
    {
        // Runs first so the duration below uses the reset count.
        CheckResetData();

        int duration = GetNextOpenDuration();
        ulong preTime = (ulong)LocalDataManager.Instance.GetOpenGiftTime();
        ulong now = (ulong)System.DateTime.Now.Ticks;
        int currentDuration = (int)((now - preTime) * 0.0000001f);

        // Clamped at 0. Example: duration 300 with 120 s elapsed gives 180, and 400 s elapsed
        // gives 0.
        return currentDuration > duration ? 0 : duration - currentDuration;
    }

    public int GetNextNotificationDuration()
    {
        DateTime now = System.DateTime.Now;
        long preTime = LocalDataManager.Instance.GetOpenGiftTime();
        // Measures the time since the last gift, which is then compared with the wait for the next one.
        int elapsed = (int)((now.Ticks - preTime) * 0.0000001f);

        int nextOpenDuration = GameDataManager.Instance.giftData.GetNextOpenDuration();

        //上次打开时间是很久以前了
        if (elapsed >= nextOpenDuration)
        {
            return 0;
        }

        return nextOpenDuration - elapsed;
    }

    public int GetOpenGiftTimes()
    {
        return LocalDataManager.Instance.GetOpenGiftTimes();
    }

    /// <summary>
    /// Both the count and the time change together, and they drive the next duration and the
    /// elapsed time.
    /// </summary>
    public void AddOpenGiftTimes()
    {
        int times = GetOpenGiftTimes();
        LocalDataManager.Instance.SetOpenGiftTimes(times + 1);

        LocalDataManager.Instance.SetOpenGiftTime(System.DateTime.Now.Ticks);
    }
}
