/*
 * Holds external configuration strings on a singleton manager: per-platform ad app and unit ids,
 * the store public key, and links. Unity serializes public string fields, so values can be set on
 * the component in the Inspector. AndroidPurchase reads GoogleInAppPublicKey from here for
 * GoogleIAB.init.
 */
using UnityEngine;

    public class DRAVATROStringKeys : DRAVATROSingleManager<DRAVATROStringKeys>
    {
        public string GoogleInAppPublicKey;
        public string AdmobGoogleAppID;
        public string AdmobGoogleBannerID;
        public string AdmobGoogleInterstitialID;
        public string AdmobGoogleRewardedVidoeID;
        public string AdmobIOSAppID;
        public string AdmobIOSBannerID;
        public string AdmobIOSInterstitialID;
        public string AdmobIOSRewardedVidoeID;

        public string CheckInternetConnectionLink;
        public string ExitGameRRDTextureLink;
        public string RmtcfgAndroidLink;
        public string RmtcfgIosroidLink;

        public string RallyRacerDirtAndroidLink;
        public string RacingLimitsAndroidLink;
        public string RacingLimitsIOSLink;

        public string DRAVATROGamesPageLinkAndroid;
        public string DRAVATROGamesPageLinkIOS;
    }
