/*
 * SQLite row type keyed by an auto-incremented Key, holding a Score plus text arrays for shoes,
 * accessories and necklaces.
 */
using SQLite4Unity3d;
using UnityEngine;

public class TopBottomCombo
{
    public TopBottomCombo()
    {

    }
    [PrimaryKey, AutoIncrement]
    public int Key { get; set; }
	public int Score {get;set;}
	public string ShoesArray {get;set;}
	public string AccessoriesArray {get;set;}
	public string NecklacesArray {get;set;}
}
