/*
 * Event argument carrying one string, set in the constructor and exposed read-only.
 */
using UnityEngine;
using System;

namespace BelreTix.Utility
{
    public class StringEventArg : EventArgs
    {
        private string msg;

        public StringEventArg(string s)
        {
            msg = s;
        }

        public string Message { get { return msg; } }
    }
}
