/*
 * Event argument carrying a name and a Color. Both are set only in the constructor and exposed
 * read-only.
 */
using UnityEngine;
using System;

namespace BelreTix.Utility
{
    public class ColorEventArg : EventArgs
    {
        string name;
        Color msg;

        public ColorEventArg(string s, Color c)
        {
            name = s;
            msg = c;
        }

        public string Name { get { return name; } }
        public Color Message { get { return msg; } }
    }
}
