/*
 * Builds one element of a given type from the shared level XML, reading its slot, theme, subtype,
 * properties and optional child under type>0>e<element>>0>field>0>_text. The constructor reads
 * these once. Position and Size re-parse the coordinates on each call. A child is built
 * recursively with the same type and then shares the parent's HSV-shader material.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class Item
{
  public int element;
  public string type;
  /// <summary>
  /// Defaults are kept when the element is -1 or the XML text is empty: slot 7, subtype 1, theme 0.
  /// </summary>
  public int slot = 7;
  public int subtype = 1;
  public string properties;
  public Vector2 position;
  public Vector2 size;
  public float hue;
  public int theme;
  public Material mat;
  public Item childItem;
  /// <summary>
  /// Taken from GameData.LevelXML when the item is created, before the constructor body runs.
  /// </summary>
  XMLNode LevelXML = GameData.LevelXML;
  static Dictionary<string,int> fm;

  public Item(int n, string t = "")
  {
    element = n;
    type = t;

    if(this.element != -1)
    {
      if(LevelXML.GetValue(type + ">0>e" + element + ">0>slot>0>_text").Length >= 1)
      {
        this.slot = int.Parse(LevelXML.GetValue(type + ">0>e" + element + ">0>slot>0>_text"));
      }

      if(LevelXML.GetValue(type + ">0>e" + element + ">0>theme>0>_text").Length >= 1)
      {
        this.theme = int.Parse(LevelXML.GetValue(type + ">0>e" + element + ">0>theme>0>_text"));
      }

      // Unlike the other fields, a child id must be longer than one character, so "12" creates a
      // child while "5" is ignored.
      if(LevelXML.GetValue(type + ">0>e" + element + ">0>child>0>_text") != null && LevelXML.GetValue(type + ">0>e" + element + ">0>child>0>_text").Length > 1)
      {
        childItem = new Item(int.Parse(LevelXML.GetValue(type + ">0>e" + element + ">0>child>0>_text")),type);
      }

      if(LevelXML.GetValue(type + ">0>e" + element + ">0>subtype>0>_text").Length >= 1)
      {
        this.subtype = int.Parse(LevelXML.GetValue(type + ">0>e" + element + ">0>subtype>0>_text"));
      }

      if(LevelXML.GetValue(type + ">0>e" + element + ">0>properties>0>_text").Length >= 1)
      {
        this.properties = LevelXML.GetValue(type + ">0>e" + element + ">0>properties>0>_text");
      }

      if (mat == null)
      {

        mat = new Material(Shader.Find ("Custom/HSVShader"));

        // The child's constructor already made its own material; this replaces it so parent and
        // child share one.
        if (childItem != null) {

          childItem.mat = mat;
        }

      }
    }
    
  }

  public string typeToLocation()
  {
    string l;
    switch (this.type)
    {
      case "eyes":
      l = "Eyes/";
      break;

      case "lips":
      l = "Lips/";
      break;

      case "hair":
      l = "Hair/";
      break;

      case "dresses":
      l = "Dresses/";
      break;

      case "shoes":
      l = "Shoes/";
      break;

      case "necklaces":
      l = "Necklaces/";
      break;

      case "accessories":
      l = "Accessories/";
      break;

      // Any type not listed above, including an empty one, maps to the Dresses folder.
      default:
      l = "Dresses/";
      break;
    }
    return l;
  }

  public Vector2 Position()
  {
    // Parsed with InvariantCulture so a dot decimal separator works under any device locale.
    this.position = new Vector2(float.Parse(LevelXML.GetValue(type + ">0>e" + element + ">0>x>0>_text"), CultureInfo.InvariantCulture),float.Parse(LevelXML.GetValue(type + ">0>e" + element + ">0>y>0>_text"), CultureInfo.InvariantCulture));
    return this.position;
  }

  public Vector2 Size()
  {
    this.size = new Vector2(float.Parse(LevelXML.GetValue(type + ">0>e" + element + ">0>sx>0>_text"), CultureInfo.InvariantCulture),float.Parse(LevelXML.GetValue(type + ">0>e" + element + ">0>sy>0>_text"), CultureInfo.InvariantCulture));
    return this.size;
  }

}
