// Stand-in for outside namespaces that the game imports but uses nothing from.
namespace SmartLocalization { }
namespace SoftMasking { }
namespace Ricimi { }
namespace UnityEngine.UI.Extensions { }
namespace Net.SimpleJSON { }
namespace Boomlagoon.JSON { }
namespace is2d { }
namespace is2d.Input { }
namespace MysterySquiggle { }
namespace Mystery_Squiggle { }
namespace ZooPartyPlatform { }
namespace WordJson { }
namespace LoadingSystem { }
namespace caitos { }
namespace SA.Common.Models { }
namespace SA.Common.Examples { }
namespace RenderHeads.Media.AVProVideo { }
