/*
 * Holds one payment's product IDs, read from its field map, and the image URLs derived from the
 * first two IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class Payment{
	public string id;
	public string bundleId;
	public string bundleId2;
	public string bundleIdGroup;
	public string imagePath;
	public string imagePath2;

	public Payment(string idValue, Dictionary<string, string> values ){
		id = idValue;		
		// A missing key leaves the matching field null, because TryGetValue sets its out value to
		// the default.
		values.TryGetValue("BundleID",out bundleId);
		values.TryGetValue("BundleID2",out bundleId2);
		values.TryGetValue("BundleIDGroup",out bundleIdGroup);
		
		imagePath = "http://cdn.example/MNB/"+bundleId+".png";
		imagePath2 = "http://cdn.example/MNB/"+bundleId2+".png";
	}
}
