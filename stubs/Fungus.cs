// Replacement for the Fungus plug-in's Flowchart and Localization, written from what the scripts call.
// The flowchart's blocks are scene content and are not written: ExecuteBlock records and logs the name.
using System.Collections.Generic;
using UnityEngine;

namespace Fungus
{
    public class Flowchart : MonoBehaviour
    {
        Dictionary<string, bool> booleans = new Dictionary<string, bool>();
        Dictionary<string, string> strings = new Dictionary<string, string>();

        /// <summary>
        /// The blocks asked to run, in order, for the host to read.
        /// </summary>
        public List<string> executedBlocks = new List<string>();

        public bool GetBooleanVariable(string key) => booleans.TryGetValue(key, out bool value) && value;

        public void SetBooleanVariable(string key, bool value)
        {
            booleans[key] = value;
        }

        public string GetStringVariable(string key) => strings.TryGetValue(key, out string value) ? value : null;

        public void SetStringVariable(string key, string value)
        {
            strings[key] = value;
        }

        public void ExecuteBlock(string blockName)
        {
            Debug.Log("ExecuteBlock : " + blockName);
            executedBlocks.Add(blockName);
        }
    }

    public class Localization : MonoBehaviour
    {
        public string activeLanguage;

        public void SetActiveLanguage(string languageName, bool forceUpdate)
        {
            activeLanguage = languageName;
            Debug.Log("Active language : " + languageName);
        }
    }
}
