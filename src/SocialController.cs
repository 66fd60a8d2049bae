/*
 * Runs a share screen that shows VK and Facebook buttons a few seconds after it opens and can post
 * a screenshot to Facebook. OnEnable reads the cached country code and starts a four-second timer,
 * after which Update turns the buttons on, with VK only for "RU". The Facebook share is a chain of
 * Graph API calls in which each callback starts the next step. The steps are: log in if needed,
 * list albums, find or create FB_ALBUM_NAME, capture and upload the screen, then post to the feed.
 * An error at any step is logged and stops the chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class SocialController : MonoBehaviour
{
    public Button btnBack;

    public Button btnShareVK;
    public Button btnShareFB;
    public Button btnShareTwitter;

    public InputField inputTwitterCode;

    /// <summary>
    /// Read from CountryCodeHelper on each enable; it is null while no country is stored, which
    /// keeps the VK button hidden.
    /// </summary>
    private string country;

    /// <summary>
    /// Optional text appended to the shared message; it is cleared on disable, so it has to be set
    /// again for each showing.
    /// </summary>
    public string prize;

    public Texture2D screenshot;

    public static string HASHTAG = "#standoff_multiplayer";

    private string SCREENSHOT = "screenshot.png";

    public string SUBJECT_RU = "Смотри, что у меня есть!";
    public string SUBJECT_EN = "Look at what I've got!";

    private string LINK_PLAY_STORE_VK = "https://play.google.com/store/apps/details?id=com.obnenia.standoff&referrer=utm_source%3Dvk%26utm_medium%3Dsharecase";
    private string LINK_PLAY_STORE_FB = "https://play.google.com/store/apps/details?id=com.obnenia.standoff&referrer=utm_source%3Dfacebook%26utm_medium%3Dsharecase";

    public string FB_ALBUM_NAME = "Standoff: Multiplayer";

    private float showButtonsTime;
    private float showButtonsDelay = 4f;

    public void Awake()
    {
        // Only the first instance initializes the Facebook SDK; later ones just log an app
        // activation.
        if (!FB.IsInitialized) {
            FB.Init(InitCallback, OnHideUnity);
        } else {
            FB.ActivateApp();
        }
    }

    private void InitCallback()
    {
        if (FB.IsInitialized) {
            FB.ActivateApp();
        } else {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
    }

    void Start()
    {

    }

    void Update()
    {
        // Once the delay has passed, this runs every frame and reactivates any share button that
        // is inactive, setting it back to interactable.
        if (Time.time > showButtonsTime) {
            if ("RU".Equals(country)) {
                if (!btnShareVK.isActiveAndEnabled) {
                    btnShareVK.interactable = true;
                    btnShareVK.gameObject.SetActive(true);
                }
            }
            if (!btnShareFB.isActiveAndEnabled) {
                btnShareFB.interactable = true;
                btnShareFB.gameObject.SetActive(true);
            }
        }
    }

    public void OnEnable()
    {
        country = Singleton<CountryCodeHelper>.Instance.GetCountryCode(null);
        Debug.Log("Detecting country to display share buttons: " + country);

        // If the screen is enabled at Time.time 10, this gives 14, so the buttons appear on the
        // first frame after 14 seconds.
        showButtonsTime = Time.time + showButtonsDelay;
    }

    public void OnDisable()
    {
        hideSocialButtons();

        country = null;
        prize = null;
        screenshot = null;
    }

    public void hideSocialButtons()
    {
        btnShareVK.gameObject.SetActive(false);

        btnShareFB.gameObject.SetActive(false);
    }

    public void showSocialButtons()
    {
        btnShareVK.gameObject.SetActive("RU".Equals(country));

        btnShareFB.gameObject.SetActive(true);
    }

    public void OnBtnShareVKClick()
    {
        Debug.Log("Sharing in VK...");
        // Only logs the click and disables the button; nothing is sent to VK.
        btnShareVK.interactable = false;
    }

    public void OnBtnShareFBClick()
    {
        // The button stays non-interactable while it remains active, because Update restores
        // interaction only when it reactivates an inactive button.
        btnShareFB.interactable = false;
        FBShareScreenShot();
    }

    private void FBShareScreenShot()
    {
        if (!FB.IsLoggedIn) {
            // Login requests these read permissions, and a successful login continues by listing
            // albums.
            List<string> perms = new List<string>() { "public_profile", "email", "user_photos", "user_posts" };
            FB.LogInWithReadPermissions(perms, FBLoginCallback);
        } else {
            StartCoroutine(FBGetAlbums());
        }
    }

    private void FBLoginCallback(ILoginResult result)
    {
        if (result.Error == null) {
            StartCoroutine(FBGetAlbums());
        } else {
            Debug.Log("Facebook Error Response: " + result.Error);
        }
    }

    private IEnumerator FBGetAlbums()
    {
        FB.API("me/albums", HttpMethod.GET, FBGetAlbumsCallback);
        yield return new WaitForEndOfFrame();
    }

    private IEnumerator FBCreateAlbum()
    {
        WWWForm form = new WWWForm();
        form.AddField("name", FB_ALBUM_NAME);
        form.AddField("message", FB_ALBUM_NAME);
        // The new album is created with privacy limited to the user alone.
        form.AddField("privacy", "{value:\"SELF\"}");
        FB.API("me/albums", HttpMethod.POST, FBCreateAlbumCallback, form);
        yield return new WaitForEndOfFrame();
    }

    private IEnumerator FBUploadPhotoToAlbum(string albumId)
    {
        // The screen is read at the end of the frame, once it is drawn.
        yield return new WaitForEndOfFrame();
        screenshot = SaveScreenshot();
        if (screenshot != null) {
            // The captured texture is JPG-encoded and sent as the source field of a photo upload
            // into the album.
            byte[] dataToSave = screenshot.EncodeToJPG();
            WWWForm form = new WWWForm();
            form.AddBinaryData("source", dataToSave);
            FB.API(albumId + "/photos", HttpMethod.POST, FBUploadPhotoToAlbumCallback, form);

            // Log Event:
            Singleton<StatisticsManager>.Instance.LogEvent("Social", "Facebook");
        }
        yield return new WaitForEndOfFrame();
    }

    private IEnumerator FBPostScreenshot(string screenshotId)
    {
        string subject = SUBJECT_EN;
        if (!string.IsNullOrEmpty(prize)) {
            subject += " It's " + prize;
        }
        subject += " " + HASHTAG;

        WWWForm form = new WWWForm();
        form.AddField("message", subject + "\n" + LINK_PLAY_STORE_FB);
        // object_attachment makes the feed post refer to the uploaded photo by the id the upload
        // returned.
        form.AddField("object_attachment", screenshotId);
        FB.API("me/feed", HttpMethod.POST, FBPostScreenshotCallback, form);
        yield return new WaitForEndOfFrame();
    }

    private void FBGetAlbumsCallback(IGraphResult result)
    {
        if (result.Error != null) {
            Debug.Log("Facebook Error Response:\n" + result.Error);
        } else {
            bool albumFound = false;
            string albumId = string.Empty;
            // Takes the first album whose name exactly equals FB_ALBUM_NAME; if none matches, an
            // album is created and its callback uploads into it.
            List<object> data = result.ResultDictionary["data"] as List<object>;
            foreach (object item in data) {
                Dictionary<string, object> dataItem = item as Dictionary<string, object>;
                if (FB_ALBUM_NAME.Equals(dataItem["name"])) {
                    albumFound = true;
                    albumId = (string) dataItem["id"];
                    break;
                }
            }

            if (albumFound) {
                StartCoroutine(FBUploadPhotoToAlbum(albumId));
            } else {
                StartCoroutine(FBCreateAlbum());
            }
        }
    }

    private void FBCreateAlbumCallback(IGraphResult result)
    {
        if (result.Error != null) {
            Debug.Log("Facebook Error Response:\n" + result.Error);
        } else {
            // The id of the newly created album is read from the reply and used straight away for
            // the upload.
            string albumId = (string)result.ResultDictionary["id"];
            StartCoroutine(FBUploadPhotoToAlbum(albumId));
        }
    }

    private void FBUploadPhotoToAlbumCallback(IGraphResult result)
    {
        if (result.Error != null) {
            Debug.Log("Facebook Error Response:\n" + result.Error);
        } else {
            // The uploaded photo's id is passed on so the feed post can attach it.
            string screenshotId = (string) result.ResultDictionary["id"];
            StartCoroutine(FBPostScreenshot(screenshotId));
        }
    }

    private void FBPostScreenshotCallback(IGraphResult result)
    {
        if (result.Error != null) {
            Debug.Log("Facebook Error Response:\n" + result.Error);
        } else {
            Debug.Log("Facebook Screenshot is posted successfully!");
        }
    }

    private Texture2D SaveScreenshot()
    {
        BeforeScreenshot();

        // The texture is screen-sized, and pixels are read from the current render target into its
        // origin, which is why the caller waits for the end of the frame first.
        screenshot = new Texture2D(Screen.width, Screen.height);
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenshot.Apply();

        // Turns the back button and share buttons back on, with VK again shown only for "RU".
        AfterScreenshot();

        return screenshot;
    }

    private void BeforeScreenshot()
    {
        btnBack.gameObject.SetActive(false);
        hideSocialButtons();
    }

    private void AfterScreenshot()
    {
        btnBack.gameObject.SetActive(true);
        showSocialButtons();
    }
}
