namespace A;

// The song information lines of ShowPlaybackInfo (src/A/PlayerWindow.PlaybackControl.cs) by language (yp.Language): XJ holds them.
internal static class Lang
{
    internal static string VipText(string language)
    {
        if (language == VO.AB(14016))
            return XJ.RL;
        if (language == VO.AB(14027))
            return XJ.SL;
        if (language == VO.AB(14038))
            return XJ.TL;
        return XJ.QL;
    }

    internal static string NormalText(string language)
    {
        return XJ.FB(language);
    }

    internal static string DurationText(string language)
    {
        return XJ.EB(language);
    }

    internal static string CountText(string language)
    {
        return XJ.GB(language);
    }

    internal static string TrackText(string language)
    {
        return XJ.AB(language);
    }
}
