// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): there is no pointer over UI here.
namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        public bool IsPointerOverGameObject() { return false; }

        public bool IsPointerOverGameObject(int pointerId) { return false; }
    }
}
