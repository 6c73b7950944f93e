/*
 * Sets a level's background sprite when the object is enabled outside the lobby, loading a
 * TextAsset from Resources and turning it into a sprite through JpegToSprite, with the bundled
 * FallbackBackground used if loading fails. A static name-to-sprite cache can be filled in advance
 * by TryRetrieveBackground, which downloads the bytes in a coroutine on the PengiClient singleton
 * and stores them through CacheTexture and CacheSprite. OnDestroy frees the texture of whichever
 * sprite is being shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundSetup : MonoBehaviour {
    public const string BackgroundBaseUrl = "https://assets.example/Canvas/img/v1";
    public int ExtraPegsBlue;
    public PowerUpType ExtraPegsBluePowerup;
    public int ExtraPegsRed;
    public GameObject StatusAndSettings;
    public tk2dTextMesh LevelNameTextMesh;
    public TextAsset FallbackBackground;
    /// <summary>
    /// Static, so every instance shares it and it outlives scene loads; it is keyed by background
    /// name, and a later entry for the same name replaces the earlier one.
    /// </summary>
    static Dictionary<string, Sprite> ResourceSprite = new Dictionary<string, Sprite>();

    public void Awake() {
        ExtraPegsRed = 0;
        ExtraPegsBlue = 0;
        ExtraPegsBluePowerup = PowerUpType.None;
        if (ResourceSprite == null) {
            ResourceSprite = new Dictionary<string, Sprite>();
        }
    }

    void OnEnable() {
        // In the lobby level the current sprite is kept and the level name stays visible.
        if (Singleton<GameManager>.Instance.CurrentLevel != LevelType.LobbyLevel) {
            LevelParams levelParams = LevelOperator.GetLevelParams(Singleton<GameManager>.Instance.CurrentLevel);
            try {
                TextAsset imageAsset = Resources.Load<TextAsset>(levelParams.Background);
                GetComponent<SpriteRenderer>().sprite = CreateSprite(imageAsset);
            }
            catch (Exception e) {
                Debug.LogException(e);
                GetComponent<SpriteRenderer>().sprite = JpegToSprite.CreateSprite(FallbackBackground, 100);
            }
            LevelNameTextMesh.gameObject.SetActive(false);
        }
    }

    void OnDestroy() {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer && spriteRenderer.sprite) {
            // Only the texture is destroyed here; the Sprite object itself is left alone.
            Destroy(spriteRenderer.sprite.texture);
        }
    }

    void OnTextureDownloadResult(string backgroundName, Texture2D texture) {
        if (texture != null) {
            CacheSprite(backgroundName, JpegToSprite.CreateSprite(texture, 100));
            // The sprite is read back from the cache, which CacheSprite fills only when the
            // created sprite is non-null.
            GetComponent<SpriteRenderer>().sprite = ResourceSprite[backgroundName];
        }
        else {
            GetComponent<SpriteRenderer>().sprite = JpegToSprite.CreateSprite(FallbackBackground, 100);
        }
    }

    void CacheBackground(string backgroundName, TextAsset backgroundTextAsset) {
        if (backgroundTextAsset != null) {
            CacheSprite(backgroundName, JpegToSprite.CreateSprite(backgroundTextAsset, 100));
        }
        else {
            CacheSprite(backgroundName, JpegToSprite.CreateSprite(FallbackBackground, 100));
        }
    }

    Sprite CreateSprite(TextAsset backgroundTextAsset) {
        // When Resources.Load finds nothing and returns null, the fallback asset is used instead
        // of throwing.
        return JpegToSprite.CreateSprite(backgroundTextAsset ?? FallbackBackground, 100);
    }

    private static void CacheTexture(string backgroundName, Texture2D texture) {
        // A failed download passes null, so nothing is cached and a later TryRetrieveBackground
        // for the same name tries again.
        if (texture != null) {
            CacheSprite(backgroundName, JpegToSprite.CreateSprite(texture, 100));
        }
    }

    private static void CacheSprite(string backgroundName, Sprite sprite) {
        if (sprite != null) {
            ResourceSprite[backgroundName] = sprite;
        }
    }

    public static void TryRetrieveBackground(string backgroundName) {
        // The cache is checked only before the download starts, so two calls made before the first
        // finishes both download, and the second result overwrites the first.
        if (!ResourceSprite.ContainsKey(backgroundName)) {
            Singleton<PengiClient>.Instance.StartCoroutine(RetrieveBackground(backgroundName, texture => {
                CacheTexture(backgroundName, texture);
            }));
        }
    }

    static IEnumerator RetrieveBackground(string backgroundName, Action<Texture2D> handler) {
        if (handler == null) {
            throw new ArgumentNullException("handler cannot be null!");
        }
        // For example, the name "forest" gives BackgroundBaseUrl followed by "/forest.bytes".
        string url = string.Format("{0}/{1}.bytes", BackgroundBaseUrl, backgroundName);
        WWW www = new WWW(url);
        yield return Singleton<PengiClient>.Instance.StartCoroutine(new WWWRequest(www));
        // Any non-empty error sends null to the handler, so callers have a single failure path.
        if (string.IsNullOrEmpty(www.error)) {
            handler(www.texture);
        }
        else {
            handler(null);
        }
        // The handler has already run by the time the request is disposed.
        www.Dispose();
    }
}
