// Stands in for the AdMob plug-in's global banner-size enum; the game only casts ints to it.
public enum AdMobAndroidAd
{
}
