/*
 * One lottery reward entry, filled by parsing the table's Item column.
 */
using UnityEngine;

public class LuckDrawStruct : AbstractStruct
{
	public int id { get; set; }  //物品ID;  
	public int num {get; set; }   //物品数量;   
	public int randNum {get; set; }  //物品相对权重;    
}
