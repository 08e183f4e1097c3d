/// <summary>
/// Lists ten music values: four Chinese, four Japanese, then Jungle and Beach.
/// </summary>
public enum MusicType
    {
        Chinese1,
        Chinese2,
        Chinese3,
        Chinese4,
        Japanese1,
        Japanese2,
        Japanese3,
        Japanese4,
        Jungle,
        Beach
    }
