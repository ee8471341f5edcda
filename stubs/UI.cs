// Stand-in for the engine's UI components (Image, Text, InputField, Toggle) and its analytics call,
// which logs the event instead of sending it: the analytics service is not rebuilt.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics " + customEventName + " : " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
