// Stand-in for the app store's billing service (in-app purchases). It is no store: it charges
// nothing, and nothing is bought here. IsBought answers unpaid; a purchase request stays open,
// unpaid, until Answer is called, and only a test's own call does that.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AppStore
{
	static readonly HashSet<string> bought = new HashSet<string>();
	static readonly List<KeyValuePair<string, Action<bool>>> requests = new List<KeyValuePair<string, Action<bool>>>();

	public static bool IsBought(string product) { return bought.Contains(product); }

	/// <summary>Opens the store's purchase of the product; done hears whether it was paid.</summary>
	public static void Buy(string product, Action<bool> done)
	{
		requests.Add(new KeyValuePair<string, Action<bool>>(product, done));
		Engine.Log("store: purchase offered: " + product);
	}

	/// <summary>The buyer's answer to the open requests: for tests only.</summary>
	public static void Answer(bool paid)
	{
		var open = requests.ToArray();
		requests.Clear();
		foreach (var request in open)
		{
			if (paid) bought.Add(request.Key);
			request.Value(paid);
		}
	}

	public static void Reset()
	{
		bought.Clear();
		requests.Clear();
	}
}
