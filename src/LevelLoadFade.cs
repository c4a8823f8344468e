using UnityEngine;
using System.Collections;
 
[AddComponentMenu("Shooter Engine/Misc/Level Load Fade")]
[System.Serializable]
public class LevelLoadFade : MonoBehaviour {
 
    // Call this function from other scripts to load a level via a fade process:
    static public void FadeAndLoadLevel(string level, Texture2D fadeTexture, float fadeLength) {
        // Without a texture, the fade falls back to plain white.
        if(fadeTexture == null) {
            FadeAndLoadLevel(level, Color.white, fadeLength);
            return;
        }
        // Create a gameobject on the fly. This way we don't have to setup it in a scene for this to work
        GameObject go = new GameObject("Fade");
        go.AddComponent(typeof(LevelLoadFade));
        go.AddComponent(typeof(GUITexture));
        // GUITexture uses viewport coordinates: 0.5,0.5 centres it and scale 1 covers the screen.
        // The high z keeps it in front of other GUI textures.
        go.transform.position = new Vector3(0.5f, 0.5f, 1000);
        go.guiTexture.texture = fadeTexture;
        // Start the fading process and load the new level:
        go.GetComponent<LevelLoadFade>().StartCoroutine(go.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, false));
    }
 
    // Overloaded function that takes a color instead:
    static public void FadeAndLoadLevel(string level, Color color, float fadeLength) {
        Texture2D newTexture = new Texture2D(1, 1);
        newTexture.SetPixel(0, 0, color);
        newTexture.Apply();
 
        GameObject go = new GameObject("Fade");
        go.AddComponent(typeof(LevelLoadFade));
        go.AddComponent(typeof(GUITexture));
        go.transform.position = new Vector3(0.5f, 0.5f, 1000);
        go.guiTexture.texture = newTexture;
        // This texture must outlive the level load. DoFade destroys it at the end because
        // destroyTexture is true.
        DontDestroyOnLoad(newTexture);
 
        go.GetComponent<LevelLoadFade>().StartCoroutine(go.GetComponent<LevelLoadFade>().DoFade(level, fadeLength, true));
    }
 
    /// <summary>
    /// Fades in over fadeLength, loads the level, then fades out and removes itself. A fadeLength
    /// of 0 or less skips both loops.
    /// </summary>
    virtual public IEnumerator DoFade(string level, float fadeLength, bool destroyTexture) {
        // Act on whatever gameobject we are attached to:
        DontDestroyOnLoad(gameObject);
        // Make fade threshold physically impossible:
        Color color = guiTexture.color;
        color.a = 0.0f;
        guiTexture.color = color;
        float time = 0.0f;
        // In
        // Smoothly tween (like very fast fade in)
        while(time < fadeLength) {
            time += Time.deltaTime;
            color = guiTexture.color;
            // Example: fadeLength 2, time 0.5 gives alpha 0.25.
            color.a = Mathf.InverseLerp(0.0f, fadeLength, time);
            guiTexture.color = color;
            yield return null;
        }
 
        // The last step can stop short of 1, so alpha is snapped to full.
        color = guiTexture.color;
        color.a = 1.0f;
        guiTexture.color = color;
 
        yield return null;
        // Load level scene and reset:
        Application.LoadLevel(level);
 
        time = 0.0f;
        // Out
        while(time < fadeLength) {
            time += Time.deltaTime;
            color = guiTexture.color;
            // Reversed range: time 0.5 of 2 gives alpha 0.75.
            color.a = Mathf.InverseLerp(fadeLength, 0, time);
            guiTexture.color = color;
            yield return null;
        }
 
        // Make fade threshold physically impossible:
        color = guiTexture.color;
        color.a = 0.0f;
        guiTexture.color = color;
        yield return null;
 
        Destroy(gameObject);
        // Destroy is deferred to the end of the frame, so guiTexture can still be read here.
        if(destroyTexture) Destroy(guiTexture.texture);
    }
}
