/*
 * Event argument carrying a name and a float. Both are set only in the constructor and exposed
 * read-only.
 */
using UnityEngine;
using System;

namespace BelreTix.Utility
{
    public class FloatEventArg : EventArgs
    {
        string name;
        float msg;

        public FloatEventArg(string s, float f)
        {
            name = s;
            msg = f;
        }

        public string Name { get { return name; } }
        public float Message { get { return msg; } }
    }
}
