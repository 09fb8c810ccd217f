// Stand-in for the app store's billing: a purchase or a restore answers unpaid and nothing owned. Only a
// test's own call to SetPaid marks a product as paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store
{
    public static class Billing
    {
        static readonly HashSet<string> paid = new HashSet<string>();

        public static void SetPaid(string productId, bool isPaid)
        {
            if (isPaid) paid.Add(productId);
            else paid.Remove(productId);
        }

        public static void Buy(string productId, Action<bool> paidAnswer)
        {
            Debug.Log("Store buy " + productId);
            paidAnswer(paid.Contains(productId));
        }

        public static void Restore(string productId, Action<bool> ownedAnswer)
        {
            Debug.Log("Store restore " + productId);
            ownedAnswer(paid.Contains(productId));
        }
    }
}
