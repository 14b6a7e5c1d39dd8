// Stand-in for the UnityEngine.Advertisements package, which ShopManager and MapAd import but
// never call: an empty namespace, compiled into the game's assembly so that the imports resolve.
namespace UnityEngine.Advertisements
{
}
