// Stand-in for the EasyTouch plug-in: StartScreenEffect only names its Gesture type.
namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
    }
}
