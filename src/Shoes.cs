/*
 * SQLite row type with an auto-incremented Element key, a text ScoreArray and an integer Key.
 */
using SQLite4Unity3d;
using UnityEngine;

public class Shoes{
    public Shoes()
    {

    }
    [PrimaryKey, AutoIncrement]
    public int Element { get; set; }
    public string ScoreArray { get; set; }
    public int Key { get; set; }
}
