// Stand-in: the game's scripts name these plug-in namespaces (GameAnalytics SDK, DOTween, Unity IAP,
// its Stores, TextMesh Pro) only in `using` lines and call nothing in them, so each stays empty here.
namespace GameAnalyticsSDK { }
namespace DG.Tweening { }
namespace UnityEngine.Purchasing { }
namespace Stores { }
namespace TMPro { }
