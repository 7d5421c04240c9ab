// Stand-in for the Tacticsoft namespace, which the store imports and calls nothing in.
namespace Tacticsoft
{
    public static class TacticsoftStandIn { }
}
