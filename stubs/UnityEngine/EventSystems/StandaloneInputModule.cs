// Stand-in for the Unity engine: UnityEngine.EventSystems.StandaloneInputModule. The stand-in has no
// pointer device, so it processes nothing; a host presses a button with Button.onClick.Invoke().
namespace UnityEngine.EventSystems
{
    public class StandaloneInputModule : BaseInputModule
    {
        public override void Process()
        {
        }
    }
}
