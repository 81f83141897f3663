// Stand-in for the date server the game asks for today's date (网络时间, Player's CurYear_Net,
// CurMouth_Net and CurDay_Net), which can't be had here: it answers with this machine's date, or
// with the day a test hands it.
using System;

public static class NetTime
{
    /// <summary>Set only by a test's own call: the day the server answers.</summary>
    public static DateTime? day;

    public static DateTime Today() { return day ?? DateTime.Now.Date; }
}
