// Stand-in for the ad SDK's parameter classes NendBannerParam, NendIconParam, NendInterParam (AdSetting only stores them).
[System.Serializable]
public class NendBannerParam {
}

[System.Serializable]
public class NendIconParam {
}

[System.Serializable]
public class NendInterParam {
}
