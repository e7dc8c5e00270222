/*
 * Packs one tile's five short fields and its drop-start flag into a Base64 string and back.
 * Serialize writes them with BinaryWriter in a fixed order, and DeSerialize must read them in that
 * same order.
 */
using System;
using System.IO;

public class TileDataObject
{
	public TileDataObject()
	{ }

	public short tileType { get; set; }
	public short topLayerType { get; set; }
	public short positionX { get; set; }
	public short positionY { get; set; }
	public short tileIndex { get; set; }
	public bool isDropStartPoint { get; set; }


	public static string Serialize(TileDataObject data)
	{
		string serialize = string.Empty;

		using (MemoryStream ms = new MemoryStream())
		{
			BinaryWriter bw = new BinaryWriter(ms);

			// Each short takes two bytes and the bool one, so the stream holds 11 bytes and the
			// Base64 result is 16 characters ending in one '='.
			bw.Write(data.tileType);
			bw.Write(data.topLayerType);
			bw.Write(data.positionX);
			bw.Write(data.positionY);
			bw.Write(data.tileIndex);

			bw.Write(data.isDropStartPoint);


			bw.Flush();

			ms.Position = 0;

			BinaryReader br = new BinaryReader(ms);

			byte[] bytes = br.ReadBytes(System.Convert.ToInt32(ms.Length));
			serialize = System.Convert.ToBase64String(bytes);

			bw.Close();
			br.Close();
		}

		return serialize;
	}

	public static TileDataObject DeSerialize(string base64DataString)
	{
		TileDataObject deSerialized = null;

		using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64DataString)))
		{
			BinaryReader br = new BinaryReader(ms);

			deSerialized = new TileDataObject();
			deSerialized.tileType = br.ReadInt16();
			deSerialized.topLayerType = br.ReadInt16();
			deSerialized.positionX = br.ReadInt16();
			deSerialized.positionY = br.ReadInt16();
			deSerialized.tileIndex = br.ReadInt16();
			// Input shorter than 11 bytes makes a read throw EndOfStreamException; bytes past the
			// eleventh are ignored.
			deSerialized.isDropStartPoint = br.ReadBoolean();

			br.Close();
		}

		return deSerialized;
	}
}
