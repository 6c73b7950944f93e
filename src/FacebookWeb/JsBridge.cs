/*
 * Receives string messages from the web page side and relays each one to the matching static FBWeb
 * handler, so this component holds no state of its own.
 */
using UnityEngine;

namespace FacebookWeb{
	class JsBridge : MonoBehaviour {

        /// <summary>
        /// Singleton refrences
        /// </summary>
        public static JsBridge Instance;

		void OnFacebookAuthResponse(string responseJsonData = "") {
			FBWeb.OnFacebookAuthResponse(responseJsonData);
		}
		void OnFacebookAuthResponseChange(string responseJsonData = "") {
			FBWeb.OnFacebookAuthResponseChange(responseJsonData);
		}
		void OnFacebookFocus(string state) {
			// "hide" leaves fullscreen, and OnHideUnity is told false; any other state is reported
			// as true.
			if (state == "hide") {
				Screen.fullScreen = false;
			}
            
			if (FBWeb.OnHideUnity != null) {
				FBWeb.OnHideUnity(state != "hide");
            }
		}
		void OnFacebookUiResponse(string responseJsonData = "") {
			FBWeb.OnFacebookUiResponse(responseJsonData);
        }
        void OnFacebookAPIResponse(string responseJsonData = "")
        {
            FBWeb.OnFacebookAPIResponse(responseJsonData);
        }
		void OnInit(string responseJsonData = "") {
			// A non-empty init payload is treated as an auth response before init is marked
			// complete, so the auth state is already set when completion is signalled.
			if (!string.IsNullOrEmpty(responseJsonData)) {
				OnFacebookAuthResponse(responseJsonData);
			}
			FBWeb.SetInitComplete();
		}
        void OnDeepLinkResult(string deepLink) {
            FBWeb.OnDeepLinkResult(deepLink);
        }
	}
}
