// Stand-in for Gvr.Internal.ControllerState of the Google VR SDK: the class alone, since nothing
// here reads any of its members.
namespace Gvr.Internal
{
    public class ControllerState
    {
    }
}
