/*
 * SQLite row type with an auto-incremented Element key, an integer Score and an integer Key.
 */
using SQLite4Unity3d;
using UnityEngine;

public class Tops{
    public Tops()
    {

    }

    [PrimaryKey, AutoIncrement]
    public int Element { get; set; }
	public int Score {get;set;}
	public int Key {get;set;}
}
