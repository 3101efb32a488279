/*
 * UI fade helpers and small utilities shared across the game. The SetColor overloads change the
 * color or alpha of every Image and Text under a GameObject, inactive ones included, in one call.
 * The LerpColorUI and LerpColor coroutines make the same change over several frames and must be
 * run with StartCoroutine. isSound reports whether the FX audio group is unmuted, and
 * GetNumberFromName reads the number out of a "Name (n)" style name.
 */
using System.Collections;
using System.Collections.Generic;
using OBTAVEL;
using UnityEngine;
using UnityEngine.UI;

public static class StaticParams
{
    /// <summary>
    /// True while the FX stream group is not muted; other classes check it before starting any
    /// sound.
    /// </summary>
    public static bool isSound
    {
        get
        {
            return!AudioController.GetGroup(StreamGroup.FX).IsMuted();
        }
    }

    /// <summary>
    /// Keeps each element's RGB and only overwrites alpha, so a call with no value makes the whole
    /// hierarchy fully transparent. When there is neither an Image nor a Text below the object,
    /// nothing changes apart from a log line.
    /// </summary>
    public static void SetColor(this GameObject _go,float _colorTarget_a = 0)
    {
        Image[] sprites = _go.GetComponentsInChildren<Image> (true);
        Text[] texts = _go.GetComponentsInChildren<Text> (true);
        
        if (sprites.Length == 0 && texts.Length == 0)
        {
            Debug.Log ("!!!!!!!!!!!!!!!! No Colors To Lerp");
            return;
        }
        
        foreach (Image img in sprites)
        {
            img.color = new Color(img.color.r,img.color.g,img.color.b,_colorTarget_a);
        }
        foreach (Text txt in texts)
        {
            txt.color = new Color(txt.color.r,txt.color.g,txt.color.b,_colorTarget_a);;
        }
    }
    /// <summary>
    /// Replaces the whole color, alpha included, of every Image and Text.
    /// </summary>
    public static void SetColor(this GameObject _go,Color _targetCol)
    {
        Image[] sprites = _go.GetComponentsInChildren<Image> (true);
        Text[] texts = _go.GetComponentsInChildren<Text> (true);
        
        if (sprites.Length == 0 && texts.Length == 0)
        {
            Debug.Log ("!!!!!!!!!!!!!!!! No Colors To Lerp");
            return;
        }
        
        
        foreach (Image img in sprites)
        {
            img.color = _targetCol;
        }
        foreach (Text txt in texts)
        {
            txt.color = _targetCol;
        }
    }
    /// <summary>
    /// Works like the alpha-only overload, but an Image or Text whose name is a key of
    /// _list_Exclude is left untouched; the dictionary's values are not read here.
    /// </summary>
    public static void SetColor(this GameObject _go,float _colorTarget_a, Dictionary<string,float> _list_Exclude)
    {
        Image[] sprites = _go.GetComponentsInChildren<Image> (true);
        Text[] texts = _go.GetComponentsInChildren<Text> (true);
        
        if (sprites.Length == 0 && texts.Length == 0)
        {
            Debug.Log ("!!!!!!!!!!!!!!!! No Colors To Lerp");
            return;
        }
        
        
        foreach (Image img in sprites)
        {
            if(!_list_Exclude.ContainsKey(img.name))
            {
                img.color = new Color(img.color.r,img.color.g,img.color.b,_colorTarget_a);
            }
        }
        foreach (Text txt in texts)
        {
            if(!_list_Exclude.ContainsKey(txt.name))
            {
            txt.color = new Color(txt.color.r,txt.color.g,txt.color.b,_colorTarget_a);
            ;
            }
        }
    }
    /// <summary>
    /// Only Images are checked here, so an object with Texts but no Image is not faded at all.
    /// </summary>
    public static IEnumerator  LerpColorUI(GameObject _go,float _colorTarget_a, float _speed = 2)
    {
        Image[] sprites = _go.GetComponentsInChildren<Image> (true);
        Text[] texts = _go.GetComponentsInChildren<Text> (true);

        if (sprites.Length == 0)
        {
            Debug.Log ("!!!!!!!!!!!!!!!! No Colors To Lerp");
            yield break;
        }

        // The first Image's alpha is the common starting point, so on the first frame every
        // element is snapped to it even if its own alpha differed.
        float _a = sprites[0].color.a;



        do
        {
            // MoveTowards moves at most _speed alpha per second and lands exactly on the target,
            // which lets the loop test for equality. From 1 to 0 at the default speed 2, the fade
            // takes about half a second.
            _a = Mathf.MoveTowards(_a, _colorTarget_a, Time.deltaTime * _speed);
 
            foreach (Image img in sprites)
            {
                img.color = new Color(img.color.r,img.color.g,img.color.b,_a);
            }
            foreach (Text txt in texts)
            {
                txt.color = new Color(txt.color.r,txt.color.g,txt.color.b,_a);;
            }
            
            yield return new WaitForEndOfFrame();
        } while (_a != _colorTarget_a);
        
        
    }
    public static IEnumerator  LerpColorUI(GameObject _go, Color _colorTarget, float _speed)
    {
        Image[] sprites = _go.GetComponentsInChildren<Image> (true);
        Text[] texts = _go.GetComponentsInChildren<Text> (true);
        
        if (sprites.Length == 0)
        {
            Debug.Log ("!!!!!!!!!!!!!!!! No Colors To Lerp");
            yield break;
        }
        

        do
        {
            foreach (Image img in sprites)
            {
                // Each frame moves the color by a fraction deltaTime*_speed of the remaining
                // distance, so the change slows as it nears the target.
                img.color = Color.Lerp(img.color,_colorTarget, Time.deltaTime * _speed);
                ;
            }
            foreach (Text txt in texts)
            {
                txt.color = Color.Lerp(txt.color,_colorTarget, Time.deltaTime * _speed);
                ;
            }
            
            yield return new WaitForEndOfFrame();
        } while (sprites[0].color != _colorTarget);
        
        
    }
    /// <summary>
    /// Fades alpha while treating _list_Exclude as per-name ceilings: an excluded Image is changed
    /// only while the running alpha is below its stored value. With a stored 0.5 and a fade from 1
    /// to 0, it keeps its alpha until the fade passes below 0.5 and then follows it. Texts ignore
    /// the dictionary.
    /// </summary>
    public static IEnumerator  LerpColor(this GameObject _go, float _colorTarget_a, float _speed,Dictionary<string,float> _list_Exclude)
    {
        List<Image> list_Sprites = new List<Image> (_go.GetComponentsInChildren<Image> (true));
        List<Text> list_Texts = new List<Text>( _go.GetComponentsInChildren<Text> (true));
        
        if (list_Sprites.Count <= 0)
        {
            Debug.Log ("!!!!!!!!!!!!!!!! No Colors To Lerp");
            yield break;
        }
        
        float _a = list_Sprites[0].color.a;
        
        
        
        do
        {
            _a = Mathf.MoveTowards(_a, _colorTarget_a, Time.deltaTime * _speed);
            
            foreach (Image img in list_Sprites)
            {
                if(_list_Exclude.ContainsKey(img.name))
                {
                    float _colorToSave;
                    _list_Exclude.TryGetValue(img.name, out _colorToSave);
                    if(_a<_colorToSave)
                    {
                        img.color = new Color(img.color.r,img.color.g,img.color.b,_a); 
                    }
                }
                else
                {
                    img.color = new Color(img.color.r,img.color.g,img.color.b,_a);
                }
            }
            foreach (Text txt in list_Texts)
            {
                txt.color = new Color(txt.color.r,txt.color.g,txt.color.b,_a);;
            }
            
            yield return new WaitForEndOfFrame();
        } while (_a != _colorTarget_a);
    }
    /// <summary>
    /// Takes everything after the first '(' and strips every ')', so "Pos (3)" gives 3. Without a
    /// '(', IndexOf returns -1 and the whole name is parsed; any text that does not parse yields 0.
    /// </summary>
    public static int GetNumberFromName(string itemName)
    {
        int _nameNumber = 0;
        string _nameIndexer = itemName.Substring(itemName.IndexOf("(")+1 );
        _nameIndexer = _nameIndexer.Replace(")", string.Empty);
        int.TryParse(_nameIndexer, out _nameNumber);       
        return _nameNumber;
    }
}
