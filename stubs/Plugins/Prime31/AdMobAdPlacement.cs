// Stands in for the AdMob plug-in's global banner-placement enum; the game only casts ints to it.
public enum AdMobAdPlacement
{
}
