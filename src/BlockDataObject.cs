/*
 * Packs one block's fields into a fixed binary record, stores it as Base64 text, and reads it
 * back. Serialize and DeSerialize must keep the same field order. That order puts
 * obstacleLayerType last, after modeIndex, not where it is declared.
 */
using System.IO;

public class BlockDataObject
{
    public BlockDataObject()
	{
    }

    public short blockType { get; set; }

    public short colorType { get; set; }

    public short obstacleType { get; set; }

    public short obstacleLayerType { get; set; }

    public short positionX { get; set; }

    public short positionY { get; set; }

    public bool isObstacle { get; set; }

    public bool isSwappable { get; set; }

    public bool isShufflable { get; set; }

    public bool isDroppable { get; set; }

    public short modeIndex { get; set; }

    /// <summary>
    /// Writes seven little-endian shorts of 2 bytes each and four one-byte booleans, 18 bytes in
    /// all, so every result is 24 Base64 characters with no padding. Base64 uses none of '_',
    /// '&amp;', ':' or '^', so results can be joined with those separators.
    /// </summary>
    public static string Serialize(BlockDataObject data)
    {
        string returnData = string.Empty;
        using (var stream = new MemoryStream())
        using (var writer = new BinaryWriter(stream))
        {
            writer.Write(data.blockType);
            writer.Write(data.colorType);
            writer.Write(data.obstacleType);
            writer.Write(data.positionX);
            writer.Write(data.positionY);
            writer.Write(data.isObstacle);
            writer.Write(data.isSwappable);
            writer.Write(data.isShufflable);
            writer.Write(data.isDroppable);
            writer.Write(data.modeIndex);
            writer.Write(data.obstacleLayerType);

            writer.Flush();
            // Rewinds so the reader copies the buffer from its first byte rather than from the end
            // left by the writes.
            stream.Position = 0;

            var deserStream = new BinaryReader(stream);
            byte[] bytes = deserStream.ReadBytes(System.Convert.ToInt32(stream.Length));
            returnData = System.Convert.ToBase64String(bytes);

            writer.Close();
            deserStream.Close();
        }

        return returnData;
    }

    /// <summary>
    /// Reads the fields back in Serialize's order. Text that is not valid Base64 raises
    /// FormatException, and fewer than 18 decoded bytes makes the reads end with
    /// EndOfStreamException.
    /// </summary>
    public static BlockDataObject DeSerialize(string base64DataString)
    {
        BlockDataObject returnData = null;
        using (MemoryStream stream = new MemoryStream(System.Convert.FromBase64String(base64DataString)))
        using (var reader = new BinaryReader(stream))
        {
            returnData = new BlockDataObject();
            returnData.blockType = reader.ReadInt16();
            returnData.colorType = reader.ReadInt16();
            returnData.obstacleType = reader.ReadInt16();
            returnData.positionX = reader.ReadInt16();
            returnData.positionY = reader.ReadInt16();
            returnData.isObstacle = reader.ReadBoolean();
            returnData.isSwappable = reader.ReadBoolean();
            returnData.isShufflable = reader.ReadBoolean();
            returnData.isDroppable = reader.ReadBoolean();
            returnData.modeIndex = reader.ReadInt16();
            returnData.obstacleLayerType = reader.ReadInt16();

            reader.Close();
        }

        return returnData;
    }
}
