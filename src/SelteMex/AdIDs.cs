/*
 * Declares eleven static string fields for ad, analytics, store and app identifiers. None is given
 * a value here, so each reads null until assigned.
 */
using UnityEngine;
using SelteMex;

namespace SelteMex
{
public class AdIDs 
{

    public static string AdmobBannerID;

    public static string AdmobInterID;

    public static string LeadboltAppTrackerID;

    public static string HeyZapPublisherKey;

    public static string FlurryID;

    public static string PackageName;

    public static string GoogleAnalyticsID;

    public static string AppName;

    public static string AppBundleID;

    public static string UnityAdID;

    public static string SuperSonicKey;
}

}
