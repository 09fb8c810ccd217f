/*
 * Wraps a Java ad object so Unity code can open its dislike dialog and register a listener, which
 * is wrapped in a DislikeInteractionCallback before Java receives it.
 */
using UnityEngine;

#pragma warning disable 1591

namespace FenvaDex.Union
{
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            this.ad.Call("showDislikeDialog");
        }


        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            var dislikeInteractionCallback = new DislikeInteractionCallback(listener);
            this.ad.Call("setDislikeInteractionCallback", dislikeInteractionCallback);
        }
    }
}
