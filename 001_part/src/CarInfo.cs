/*
 * Loads one car's base stats, per-level increments, prices and maximum level from an XML text
 * asset in Resources when it is constructed. The constructor walks every element, matches
 * lowercase element names to fields and leaves at zero any field whose element is absent.
 */
using System;
using System.Xml;
using System.IO;
using UnityEngine;

public class CarInfo
{
	public int priceCoin;
	public int priceGem;
	public float speed;
	public float battery;
	public float tire;
	public float motor;
	public float incSpeed;
	public float incBattery;
	public float incTire;
	public float incMotor;
	public int maxLevel;

	public CarInfo(int index, int grade)
	{
		// Index and grade are joined with no separator, so index 3 and grade 1 load
		// "AppGlobal/Data/car31".
		string strXml = "AppGlobal/Data/car" + index.ToString() + grade.ToString();
		TextAsset textAsset = Resources.Load(strXml) as TextAsset;

		// A missing asset leaves textAsset null and throws here, outside the try block.
		byte[] xmlBytes = textAsset.bytes;
		MemoryStream ms = new MemoryStream(xmlBytes, 0, xmlBytes.Length);
		XmlTextReader reader = new XmlTextReader(ms);
		// With no resolver, the reader does not fetch external DTDs or entities that the asset
		// refers to.
		reader.XmlResolver = null;
		try
		{
			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element)
				{
					string itemName = reader.Name;
					switch (itemName)
					{
					// Each ReadElementContentAs call consumes the whole element. Names match
					// case-sensitively, and unknown elements are passed over.
					case "speed" : speed = reader.ReadElementContentAsFloat();
								break;
					case "battery" : battery = reader.ReadElementContentAsFloat();
								break;
					case "tire" : tire = reader.ReadElementContentAsFloat();
								break;
					case "motor" : motor = reader.ReadElementContentAsFloat();
								break;
					case "incspeed" : incSpeed = reader.ReadElementContentAsFloat();
								break;
					case "incbattery" : incBattery = reader.ReadElementContentAsFloat();
								break;
					case "inctire" : incTire = reader.ReadElementContentAsFloat();
								break;
					case "incmotor" : incMotor = reader.ReadElementContentAsFloat();
								break;
					case "pricecoin" : priceCoin = reader.ReadElementContentAsInt();
								break;
					case "pricegem" : priceGem = reader.ReadElementContentAsInt();
								break;
					case "maxlevel" : maxLevel = reader.ReadElementContentAsInt();
								break;
					}
				}
				else if (reader.NodeType == XmlNodeType.EndElement)
				{
				}
			}
		}
		catch(System.Exception e)
		{
			Debug.Log("error load xml" + e.Message);
		}
	}
}
