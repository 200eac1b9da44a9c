/*
 * Holds one file's name and byte contents, set once by the constructor. It is marked
 * [Serializable] so it can go through .NET serialization.
 */
using System;

[Serializable]
class SerializeFileInfo
{
    private string fileName;
    private byte[] fileBuffer;

    public SerializeFileInfo(string name,byte[] buffer)
    {
        this.fileName = name;
        this.fileBuffer = buffer;
    }

    public string FileName
    {
        get
        {
            return fileName;
        }

    }

    public byte[] FileBuffer
    {
        get
        {
            return fileBuffer;
        }

    }
}
