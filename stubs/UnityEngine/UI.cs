// A plain stand-in for the Unity engine: UI widgets as plain state, and the scene manager that the
// project imports and does not call. Only the members that the project's scripts call.
namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}
