// Stand-in for the phone the game runs on: its billing and its activity, which can't be had here.
// "order" is the billing service: it answers unpaid and grants nothing, unless a test's own call
// has set paid; then the pack's number comes back to the callback object's get(int), as the
// device's order callback would. "exitGame" ends the program.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Device
    {
        /// <summary>Set only by a test's own call: the billing answers paid.</summary>
        public static bool paid;
        /// <summary>The object whose get(int) the device's order callback calls.</summary>
        public static string callbackObject = "LiBaoCenter";
        public static readonly List<string> orders = new List<string>();

        internal static void Call(string methodName, object[] args)
        {
            if (methodName == "order")
            {
                string code = (string)args[0];
                orders.Add(code);
                Debug.Log("billing: order " + code + (paid ? " paid" : " unpaid"));
                if (!paid) return;
                GameObject target = GameObject.Find(callbackObject);
                if (target != null) target.SendMessage("get", int.Parse(code));
            }
            else if (methodName == "exitGame")
            {
                Engine.Exit();
            }
            else
            {
                throw new InvalidOperationException("the device has no method " + methodName);
            }
        }
    }
}
