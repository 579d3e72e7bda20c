// The start: registers the scenes, loads the first one and runs frames on typed commands; "store" is the
// example for the compression piece.
using System;
using System.IO;
using Unity.IO.Compression;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "store")
        {
            Store(Console.OpenStandardInput(), Console.OpenStandardOutput());
            return;
        }
        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Engine.quitting && (line = Console.ReadLine()) != null) Commands.Run(line);
        if (!Engine.quitting) PlayerPrefs.Save();
    }

    /// <summary>Writes the input as stored deflate blocks, the last one final.</summary>
    static void Store(Stream input, Stream output)
    {
        MemoryStream data = new MemoryStream();
        input.CopyTo(data);
        DeflateInput remaining = new DeflateInput { Buffer = data.ToArray(), Count = (int)data.Length };
        OutputBuffer block = new OutputBuffer();
        CopyEncoder encoder = new CopyEncoder();
        byte[] room = new byte[65536];
        bool last;
        do
        {
            block.UpdateBuffer(room);
            // A block holds the room less its five bytes of header, LEN and NLEN.
            last = remaining.Count <= room.Length - 5;
            encoder.GetBlock(remaining, block, last);
            output.Write(room, 0, block.BytesWritten);
        } while (!last);
    }
}
