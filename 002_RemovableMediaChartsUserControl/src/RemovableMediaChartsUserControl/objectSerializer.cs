/*
 * Extension methods that turn an object into a Base64 string of gzip-compressed BinaryFormatter
 * output, and turn such a string back into an object. Serialize runs BinaryFormatter, then
 * Compress, then Base64 encoding. DeSerialize reverses this with Base64 decoding, Decompress and
 * BinaryFormatter. Serialize shows certain failures in a message box and returns null, while
 * DeSerialize lets every exception reach its caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.IO.Compression;

namespace RemovableMediaChartsUserControl
{
    public static class ObjectSerializer
    {
        // This method serializes, compresses and encodes an object
        public static string Serialize(this object Object_in)
        {
            // A null object yields null without any message.
            if (Object_in != null)
            {
                using (var memoryStreamSerializedObject = new MemoryStream())
                {
                    var binaryFormatter = new BinaryFormatter();
                    bool boolSerialized = false;

                    // Full writes each type's complete assembly identity; DeSerialize sets the
                    // same style so both sides agree.
                    binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Full;

                    try
                    {
                        binaryFormatter.Serialize(memoryStreamSerializedObject, Object_in);
                        boolSerialized = true;
                    }
                    catch (ArgumentNullException eAN)
                    {
                        // Only these three exception types are caught; any other propagates out of
                        // Serialize.
                        MessageBox.Show(eAN.Message);
                    }
                    catch (System.Runtime.Serialization.SerializationException eS)
                    {
                        MessageBox.Show(eS.Message);
                    }
                    catch (NotSupportedException eNS)
                    {
                        MessageBox.Show(eNS.Message);
                    }

                    // A failed Serialize may have written part of the stream; that part is not returned.
                    if (boolSerialized && memoryStreamSerializedObject.Length != 0)
                    {
                        var byteArrayByteStreamSerializedObject = Compress(memoryStreamSerializedObject.ToArray());

                        // A gzip stream always carries a header, so this is non-empty in practice;
                        // an empty result would give null.
                        if (byteArrayByteStreamSerializedObject.Length != 0)
                        {
                            string stringSerializedObject = Convert.ToBase64String(byteArrayByteStreamSerializedObject);

                            return (stringSerializedObject);
                        }
                    }
                }
            }

            return null;
        }

        // This method DecodesAndDecompressesand Deserializes an Object
        public static object DeSerialize(this string stringObject_in)
        {
            // Invalid Base64 throws FormatException here, and null throws ArgumentNullException,
            // before anything is decompressed.
            var byteArraySerializedObject = Convert.FromBase64String(stringObject_in);

            using (var memoryStreamSerializedObject = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();

                binaryFormatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Full;

                var byteArrayByteStreamSerializedObject = Decompress(byteArraySerializedObject);

                memoryStreamSerializedObject.Write(byteArrayByteStreamSerializedObject, 0, byteArrayByteStreamSerializedObject.Length);

                // Write leaves the position at the end; Deserialize reads from the current
                // position, so it must go back to the start.
                memoryStreamSerializedObject.Seek(0, SeekOrigin.Begin);

                return binaryFormatter.Deserialize(memoryStreamSerializedObject);
            }
        }

        public static byte[] Compress(byte[] input)
        {
            byte[] result = null;

            using (var memoryStreamCompressed = new System.IO.MemoryStream())
            {
                // Disposing the GZipStream at the end of this block writes its remaining data and
                // footer; leaveOpen true keeps memoryStreamCompressed usable so ToArray then gets
                // the complete output.
                using (var gZipStream = new GZipStream(memoryStreamCompressed, CompressionMode.Compress, true))
                {
                    gZipStream.Write(input, 0, input.Length);
                }
 
                result = memoryStreamCompressed.ToArray();
            }

            return result;
        }

        public static byte[] Decompress(byte[] input)
        {
            byte[] result = null;

            using (var memoryStreamDecompressed = new System.IO.MemoryStream())
            {
                using (var memoryStreamCompressed = new MemoryStream(input))
                {
                    using (GZipStream gZipStream = new GZipStream(memoryStreamCompressed, CompressionMode.Decompress))
                    {
                        // Input that is not gzip data makes this throw, so DeSerialize fails
                        // before BinaryFormatter runs.
                        gZipStream.CopyTo(memoryStreamDecompressed);
                    }
                }

                result = memoryStreamDecompressed.ToArray();
            }

            return result;
        }
    }
}
