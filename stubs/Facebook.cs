// Stand-in for the Facebook SDK (social sign-in and sharing). Nobody is signed in until the host sets
// FB.IsLoggedIn; ShareLink logs what it is given and answers through the callback.
using System;
using UnityEngine;

namespace Facebook.Unity {

	public delegate void FacebookDelegate<T>(T result);

	public interface IShareResult {
		bool Cancelled { get; }
		string Error { get; }
		string PostId { get; }
	}

	public static class FB {
		private static int _posts;

		public static bool IsLoggedIn { get; set; }

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) {
			Debug.Log("[share] " + contentURL + " | " + contentTitle + " | " + contentDescription + " | " + photoURL);
			callback(IsLoggedIn ? new ShareResult(null, "post" + (++_posts)) : new ShareResult("Not signed in", null));
		}

		private class ShareResult : IShareResult {
			public ShareResult(string error, string postId) { Error = error; PostId = postId; }
			public bool Cancelled { get { return false; } }
			public string Error { get; private set; }
			public string PostId { get; private set; }
		}
	}
}
