// Stand-in for Adventure Creator's variables: GVar, the global VariablesManager and the scene's LocalVariables.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    [Serializable]
    public class GVar
    {
        public int id;
        public string label;
        public int val;
        public float floatVal;
        public string textVal;

        public void SetValue(int newValue)
        {
            val = newValue;
        }

        public void SetFloatValue(float newValue)
        {
            floatVal = newValue;
        }

        public void SetStringValue(string newValue)
        {
            textVal = newValue;
        }

        internal GVar Copy()
        {
            return new GVar { id = id, label = label, val = val, floatVal = floatVal, textVal = textVal };
        }
    }

    public class VariablesManager
    {
        public List<GVar> vars = new List<GVar>();

        public GVar GetVariable(int id)
        {
            return vars.Find(v => v.id == id);
        }
    }

    public class LocalVariables : MonoBehaviour
    {
        public List<GVar> localVars = new List<GVar>();
    }
}
