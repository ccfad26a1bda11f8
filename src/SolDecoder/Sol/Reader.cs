using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using SolDecoder.Sol.AMF;
using SolDecoder.Sol.AMF.DataType;
using SolDecoder.Sol;
using SimpleJSON;
using UnityEngine;

namespace SolDecoder.Sol
{
    /// <summary>
    /// Reads a Flash .sol file. For AMF3 files it also moves the earlier player's unlocks, scores
    /// and completed levels into the game's constants and PlayerPrefs.
    /// </summary>
    public class Reader
    {
        /// <summary>
        /// The body is name/value pairs up to the end of the stream. The root is added to the
        /// reference table first, so its ObjectId is 1.
        /// </summary>
        private static void DecodeAmf0(BinaryReader reader, out IAMFBase data, out IDeserializer deserializer, SharedObject sharedObject)
        {
            if (sharedObject.AMFEncoding != ObjectEncoding.AMF0)
                throw new Exception("Invalid AMF encoding");

            deserializer = new AMF0Deserializer(reader);
            data = new AMF0Object(deserializer);
            deserializer.AddObjectReference(data);
            data.ObjectId = deserializer.CountObjectReferences;
            // A do-while reads at least one pair, so a body that is empty fails on the first read.
            do
            {
                
                string name = (string)AMF0Deserializer.ReadString(deserializer).Source;
                IAMFBase obj = deserializer.ReadPacket();
                // Skips the single byte that follows each value.
                reader.BaseStream.Seek(1, SeekOrigin.Current);
                ((Dictionary<string, object>)data.Source)[name] = obj;
            } while (reader.BaseStream.Position < reader.BaseStream.Length);
            sharedObject.ReferenceCount = deserializer.CountObjectReferences + 1;
        }

        private static void DecodeAmf3(BinaryReader reader, out IAMFBase data, out IDeserializer deserializer, SharedObject sharedObject)
        {
            deserializer = new AMF3Deserializer(reader);
            data = new AMF3Object(deserializer);
            do
            {
                string name;

                // A member name is either inline or a reference to an earlier entry in the AMF3
                // string table.
                IAMFBase stringType = ((AMF3Deserializer)deserializer).ReadString(true);
               if (stringType.AmfType == AMFType.AMF3_REFERENCE)
                   name = (string)((AMF3Deserializer)deserializer).FindStringReference(((AMF3Reference)stringType).Reference).Source;
               else
                   name = (string)((AMF0String)stringType).Source;

                IAMFBase obj = deserializer.ReadPacket();
                
                reader.BaseStream.Seek(1, SeekOrigin.Current);
                ((Dictionary<string, object>)data.Source)[name] = obj;

                Debug.Log("<color=yellow>Test***********************************************</color>" + name);
                Debug.Log("<color=yellow>base4***********************************************</color>" + obj);

                // Unlock flags are only ever set to true here. A saved false leaves the current
                // value as it is.
                if (name == "votingUnlocked" && obj.ToString()=="True")
                {
                    RALVENIXGameConstants.votingUnlocked=true;
                   
                }
                if (name == "multiPlayerUnlocked" && obj.ToString() == "True")
                {
                   
                        RALVENIXGameConstants.multiPlayerUnlocked = true;
                }
                if (name == "winnerUnlocked" && obj.ToString() == "True")
                {
                    
                        RALVENIXGameConstants.winnerUnlocked = true;
                }
                // These values are added, not assigned, so reading the same file twice doubles
                // them. A non-integer text such as "12.5" makes int.Parse throw.
                if (name == "totalScore")
                {
                    RALVENIXGameConstants.totalScore += int.Parse(obj.ToString());
                }
                if (name == "noInternetCount")
                {
                    RALVENIXGameConstants.noInternetCount += int.Parse(obj.ToString());
                }
                if (name == "offlineScore")
                {
                    string ob1 = obj.ToString();
                    Debug.Log("<color=yellow>OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO***********************************************</color>" + ob1);
                    // The array's text form is rewritten into a JSON object keyed by
                    // "offlineScore", with lowercase true and false, so SimpleJSON can parse it.
                    string myString = ob1.Replace("[ ", "{\"offlineScore\":{");
                    string myString1 = myString.Replace("]", "}}");
                    string myString2 = myString1.Replace("True", "true");
                    string myString3 = myString2.Replace("False", "false");
                    Debug.Log("<color=yellow>OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO#######***********************************************</color>" + myString3);

                    JSONNode myNode = JSON.Parse(myString3);
                    // Indices 0 to 54 are read. Each non-negative score is rounded up and stored,
                    // so 72.3 is saved as 73 under "Score-StyleDiary-i".
                    for (int i = 0; i < 55; i++)
                    {
                        Debug.Log("myNode [\"offlineScore\"] [i] " + myNode["offlineScore"][i].Value);
                        if ((int)myNode["offlineScore"][i] >= 0)
                        {
                            PlayerPrefs.SetFloat("Score-" + MyGame.EventCategory.StyleDiary + "-" + i, (float)Mathf.CeilToInt((float)myNode["offlineScore"][i]));
                        }
                    }
                }

                if (name == "offlineLevelCompleted")
                {
                    string ob1 = obj.ToString();
                    Debug.Log("<color=yellow>OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO***********************************************</color>" + ob1);
                    string myString = ob1.Replace("[ ", "{\"offlineLevelCompleted\":{");
                    string myString1 = myString.Replace("]", "}}");
                    string myString2 = myString1.Replace("True", "true");
                    string myString3 = myString2.Replace("False", "false");
                    Debug.Log("<color=yellow>OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO#######***********************************************</color>" + myString3);

                    JSONNode myNode = JSON.Parse(myString3);
                    // playedLevels ends as the highest index found true, or 1 if none is. Levels
                    // below it are marked cracked, so a highest true index of 4 marks levels 0 to
                    // 3.
                    int playedLevels = 1;
                    for (int i = 0; i < 55; i++)
                    {
                        Debug.Log("myNode [\"offlineLevelCompleted\"] [i] " + myNode["offlineLevelCompleted"][i].Value);
                        if (myNode["offlineLevelCompleted"][i].AsBool)
                        {
                           playedLevels =i;
                        }
                    }

                    Debug.Log("playedlevels:::::::::::::" + playedLevels);
                    for (int i = 0; i < playedLevels; i++)
                    {
                        PlayerPrefs.SetInt("isCracked-" + MyGame.EventCategory.StyleDiary + "-" + i, 1);
                        // LevelsPlayed is incremented, not set, so reading the file again counts
                        // the levels again.
                        RALVENIXGameConstants.LevelsPlayed++;
                    }
                }

                // This runs after every pair, so any AMF3 file flags the content as updated and
                // logs one analytics event per pair read.
                RALVENIXGameConstants.V1_3_ContentUpdated = true;
                GAHelper.LogEvent("Updated Users", "Tap");
            } while (reader.BaseStream.Position < reader.BaseStream.Length);
            sharedObject.ReferenceCount = deserializer.CountObjectReferences + 1;
        }

        /// <summary>
        /// Expected layout: a 2-byte header, then a 4-byte big-endian size equal to the stream
        /// length minus 6. "TCSO" sits at byte 6 and the name at byte 16, followed by 3 skipped
        /// bytes and an encoding byte (0 means AMF0, anything else AMF3).
        /// </summary>
        private static SharedObject Parse(BinaryReader reader)
        {
            IAMFBase data = null;
            IDeserializer deserializer;
            SharedObject sharedObject = new SharedObject();
            char[] header = new char[2];
            char[] signature = new char[4];
            string name = string.Empty;

            reader.Read(header, 0, 2);
            sharedObject.FileSize = AMF0Deserializer.ReadInteger(reader);
            if (sharedObject.FileSize + 6 != reader.BaseStream.Length)
                throw new Exception("Invalid FileSize signature. Received " + sharedObject.FileSize + " expecting " + reader.BaseStream.Length);
            if (header[0] != 0 || header[1] != 65533)
                throw new Exception("Invalid Header");

            // The header chars were decoded as UTF-8, so an absolute seek is needed to resync at
            // byte 6 however many bytes that read consumed.
            reader.BaseStream.Seek(6, SeekOrigin.Begin);

            reader.Read(signature, 0, 4);
            if (signature[0] != 'T' || signature[1] != 'C' || signature[2] != 'S' || signature[3] != 'O')
                throw new Exception("Invalid signature, expected 'TSCO'");

            reader.BaseStream.Seek(16, SeekOrigin.Begin);
            name = AMF0Deserializer.ReadString(reader);
            sharedObject.Name = name;

            reader.BaseStream.Seek(3, SeekOrigin.Current);
            if (reader.ReadByte() == 0)
                sharedObject.AMFEncoding = ObjectEncoding.AMF0;
            else
                sharedObject.AMFEncoding = ObjectEncoding.AMF3;



            if (sharedObject.AMFEncoding == ObjectEncoding.AMF3)
                DecodeAmf3(reader, out data, out deserializer, sharedObject);
            else
                DecodeAmf0(reader, out data, out deserializer, sharedObject);
            // The Data setter throws unless the decoded root is an object.
            sharedObject.Data = data;
            return sharedObject;
        }

        private static SharedObject Parse(FileStream stream)
        {
            // UTF-8 char decoding affects only the header and signature reads. Names and values
            // are decoded from raw bytes.
            return Reader.Parse(new BinaryReader(stream, Encoding.UTF8));
        }

        public static SharedObject Parse(string filename)
        {
            // The stream is closed when parsing ends or throws. FileMode.Open throws if the file
            // does not exist.
            using (FileStream stream = new FileStream(filename, FileMode.Open))
                return Parse(stream);
        }
    }
}
