// Stand-in for the publisher's Zalroro ads SDK: an interstitial shows and is closed at once.
using System;
using UnityEngine;

namespace Zalroro.Ads
{
    public class Interstitials
    {
        public enum Kind
        {
            Gameplay
        }

        static Interstitials instance;

        public static Interstitials Instance
        {
            get { return instance ?? (instance = new Interstitials()); }
        }

        // Both get the kind shown; OnDisplayEnded also gets the placement.
        public event Action<object> OnShown = (a) => { };
        public event Action<object, object> OnDisplayEnded = (a, b) => { };

        public void Display(Kind kind, string placement)
        {
            Debug.Log("Ads: " + kind + " interstitial shown and closed (placement '" + placement + "')");
            OnShown(kind);
            OnDisplayEnded(kind, placement);
        }
    }
}
