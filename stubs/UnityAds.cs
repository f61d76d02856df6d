// Plain stand-in for Unity Ads: every video is watched to the end.
namespace UnityEngine.Advertisements;

public enum ShowResult { Finished }
public class ShowOptions { public System.Action<ShowResult> resultCallback; }
public static class Advertisement { public static void Show(ShowOptions options) => options.resultCallback(ShowResult.Finished); }
