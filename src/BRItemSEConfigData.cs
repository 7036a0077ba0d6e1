/*
 * Config record pairing an item id with the path of its icon.
 */
using System;

public class BRItemSEConfigData
{
	public int item_id;

	public String iconPath;
}
