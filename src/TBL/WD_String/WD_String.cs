#region Using Directives
using System;
using System.Collections.Generic;
using System.IO;
using TBL;
using ReaL;
#endregion 

namespace TBL.WD_String
{ // namespace
    public class Loader : ILoader
    {
        #region init function

        public void Init()
        {
            InitContainers();
            HeroName.Values.Factory.Init();
            HeroDescription.Values.Factory.Init();
            SoldierName.Values.Factory.Init();
            SoldierDescription.Values.Factory.Init();
            BuildingName.Values.Factory.Init();
            BuildingDescription.Values.Factory.Init();
            SkillName.Values.Factory.Init();
            SkillDescription.Values.Factory.Init();
            ItemName.Values.Factory.Init();
            ItemDescription.Values.Factory.Init();
            EnvObjName.Values.Factory.Init();
            NPCName.Values.Factory.Init();
            NPCDescription.Values.Factory.Init();
            QuestName.Values.Factory.Init();
            QuestDescription.Values.Factory.Init();
            ETCMessage.Values.Factory.Init();
            OptionMessage.Values.Factory.Init();
            UnlockMessage.Values.Factory.Init();
            BuffName.Values.Factory.Init();
            BuffDescription.Values.Factory.Init();
            TooltipMessage.Values.Factory.Init();
            TutorialString.Values.Factory.Init();
            URLString.Values.Factory.Init();
            Script.Values.Factory.Init();
            Subtitles.Values.Factory.Init();
        }

        public void InitContainers()
        {
            HeroName.list.Clear();
            HeroName.map.Clear();
            HeroDescription.list.Clear();
            HeroDescription.map.Clear();
            SoldierName.list.Clear();
            SoldierName.map.Clear();
            SoldierDescription.list.Clear();
            SoldierDescription.map.Clear();
            BuildingName.list.Clear();
            BuildingName.map.Clear();
            BuildingDescription.list.Clear();
            BuildingDescription.map.Clear();
            SkillName.list.Clear();
            SkillName.map.Clear();
            SkillDescription.list.Clear();
            SkillDescription.map.Clear();
            ItemName.list.Clear();
            ItemName.map.Clear();
            ItemDescription.list.Clear();
            ItemDescription.map.Clear();
            EnvObjName.list.Clear();
            EnvObjName.map.Clear();
            NPCName.list.Clear();
            NPCName.map.Clear();
            NPCDescription.list.Clear();
            NPCDescription.map.Clear();
            QuestName.list.Clear();
            QuestName.map.Clear();
            QuestDescription.list.Clear();
            QuestDescription.map.Clear();
            ETCMessage.list.Clear();
            ETCMessage.map.Clear();
            OptionMessage.list.Clear();
            OptionMessage.map.Clear();
            UnlockMessage.list.Clear();
            UnlockMessage.map.Clear();
            BuffName.list.Clear();
            BuffName.map.Clear();
            BuffDescription.list.Clear();
            BuffDescription.map.Clear();
            TooltipMessage.list.Clear();
            TooltipMessage.map.Clear();
            TutorialString.list.Clear();
            TutorialString.map.Clear();
            URLString.list.Clear();
            URLString.map.Clear();
            Script.list.Clear();
            Script.map.Clear();
            Subtitles.list.Clear();
            Subtitles.map.Clear();
        }

        #endregion

        #region excel load
        public void ExcelLoad(string path, string language, string languageType)
        {
            HeroName.ExcelLoad(path, language, languageType);
            HeroDescription.ExcelLoad(path, language, languageType);
            SoldierName.ExcelLoad(path, language, languageType);
            SoldierDescription.ExcelLoad(path, language, languageType);
            BuildingName.ExcelLoad(path, language, languageType);
            BuildingDescription.ExcelLoad(path, language, languageType);
            SkillName.ExcelLoad(path, language, languageType);
            SkillDescription.ExcelLoad(path, language, languageType);
            ItemName.ExcelLoad(path, language, languageType);
            ItemDescription.ExcelLoad(path, language, languageType);
            EnvObjName.ExcelLoad(path, language, languageType);
            NPCName.ExcelLoad(path, language, languageType);
            NPCDescription.ExcelLoad(path, language, languageType);
            QuestName.ExcelLoad(path, language, languageType);
            QuestDescription.ExcelLoad(path, language, languageType);
            ETCMessage.ExcelLoad(path, language, languageType);
            OptionMessage.ExcelLoad(path, language, languageType);
            UnlockMessage.ExcelLoad(path, language, languageType);
            BuffName.ExcelLoad(path, language, languageType);
            BuffDescription.ExcelLoad(path, language, languageType);
            TooltipMessage.ExcelLoad(path, language, languageType);
            TutorialString.ExcelLoad(path, language, languageType);
            URLString.ExcelLoad(path, language, languageType);
            Script.ExcelLoad(path, language, languageType);
            Subtitles.ExcelLoad(path, language, languageType);
        }
        public void ExcelLoad(string path, string language)
        {
        }
        #endregion

        #region txt 
        public void ReadString(System.IO.Stream stream)
        {
            System.IO.StreamReader streamReader = new System.IO.StreamReader(stream);
            Dictionary<string, string> stringMap = new Dictionary<string, string>();
            string str = string.Empty;
            while ((str = streamReader.ReadLine()) != null)
            {
                string[] words = str.Split('=');
                if (words.Length >= 2)//2개 이상이면
                {
                    if (!stringMap.ContainsKey(words[0].ToLower()))
                    {
                        stringMap[words[0].ToLower()] = str.Substring(str.IndexOf('=') + 1).Replace("\\n", "\n");
                    }
                }
            }

            HeroName.ReadString(stringMap);
            HeroDescription.ReadString(stringMap);
            SoldierName.ReadString(stringMap);
            SoldierDescription.ReadString(stringMap);
            BuildingName.ReadString(stringMap);
            BuildingDescription.ReadString(stringMap);
            SkillName.ReadString(stringMap);
            SkillDescription.ReadString(stringMap);
            ItemName.ReadString(stringMap);
            ItemDescription.ReadString(stringMap);
            EnvObjName.ReadString(stringMap);
            NPCName.ReadString(stringMap);
            NPCDescription.ReadString(stringMap);
            QuestName.ReadString(stringMap);
            QuestDescription.ReadString(stringMap);
            ETCMessage.ReadString(stringMap);
            OptionMessage.ReadString(stringMap);
            UnlockMessage.ReadString(stringMap);
            BuffName.ReadString(stringMap);
            BuffDescription.ReadString(stringMap);
            TooltipMessage.ReadString(stringMap);
            TutorialString.ReadString(stringMap);
            URLString.ReadString(stringMap);
            Script.ReadString(stringMap);
            Subtitles.ReadString(stringMap);
        }

        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                bool check = true;
                System.IO.BinaryReader orginalFile = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader tempFile = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                if (orginalFile.BaseStream.Length != tempFile.BaseStream.Length)
                {
                    check = false;
                }
                while (check && orginalFile.BaseStream.Length > orginalFile.BaseStream.Position)
                {
                    if (orginalFile.ReadByte() != tempFile.ReadByte())
                    {
                        check = false;
                        break;
                    }
                }
                orginalFile.BaseStream.Close();
                tempFile.BaseStream.Close();

                if (!check)
                {
                    System.IO.File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                System.IO.File.Copy(tempFileName, fileName, true);
            }
        }

        public void WriteFile(string path)
        {
            string tempFilename = System.IO.Path.GetTempFileName();
            System.IO.FileStream stream = new System.IO.FileStream(tempFilename, System.IO.FileMode.Create);

            HeroName.WriteFile(stream);
            HeroDescription.WriteFile(stream);
            SoldierName.WriteFile(stream);
            SoldierDescription.WriteFile(stream);
            BuildingName.WriteFile(stream);
            BuildingDescription.WriteFile(stream);
            SkillName.WriteFile(stream);
            SkillDescription.WriteFile(stream);
            ItemName.WriteFile(stream);
            ItemDescription.WriteFile(stream);
            EnvObjName.WriteFile(stream);
            NPCName.WriteFile(stream);
            NPCDescription.WriteFile(stream);
            QuestName.WriteFile(stream);
            QuestDescription.WriteFile(stream);
            ETCMessage.WriteFile(stream);
            OptionMessage.WriteFile(stream);
            UnlockMessage.WriteFile(stream);
            BuffName.WriteFile(stream);
            BuffDescription.WriteFile(stream);
            TooltipMessage.WriteFile(stream);
            TutorialString.WriteFile(stream);
            URLString.WriteFile(stream);
            Script.WriteFile(stream);
            Subtitles.WriteFile(stream);

            stream.Close();
            CheckReplaceFile(tempFilename, System.IO.Path.GetDirectoryName(path + "/") + "/WD_String.bytes");
        }

        #endregion

        public string GetFileName()
        {
            return "WD_String";
        }

        #region serialize

        public void ReadStream(System.IO.Stream stream)
        {
            this.Init();

            byte[] buffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer packetBuffer = new PacketBuffer();
            packetBuffer.Init();

            int readLength = 1;
            while (readLength > 0)
            {
                try
                {
                    readLength = stream.Read(buffer, 0, buffer.GetLength(0));
                    packetBuffer.addBuffer(buffer, readLength);
                    while (packetBuffer.readPacket(ref packet))
                    {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);

                        if (protocol == null)
                        {
                            break;
                        }

                        switch (protocol.repository_id())
                        {
                            case "TBL.WD_String.HeroName":
                                HeroName.Add((HeroName.Values)protocol);
                                break;
                            case "TBL.WD_String.HeroDescription":
                                HeroDescription.Add((HeroDescription.Values)protocol);
                                break;
                            case "TBL.WD_String.SoldierName":
                                SoldierName.Add((SoldierName.Values)protocol);
                                break;
                            case "TBL.WD_String.SoldierDescription":
                                SoldierDescription.Add((SoldierDescription.Values)protocol);
                                break;
                            case "TBL.WD_String.BuildingName":
                                BuildingName.Add((BuildingName.Values)protocol);
                                break;
                            case "TBL.WD_String.BuildingDescription":
                                BuildingDescription.Add((BuildingDescription.Values)protocol);
                                break;
                            case "TBL.WD_String.SkillName":
                                SkillName.Add((SkillName.Values)protocol);
                                break;
                            case "TBL.WD_String.SkillDescription":
                                SkillDescription.Add((SkillDescription.Values)protocol);
                                break;
                            case "TBL.WD_String.ItemName":
                                ItemName.Add((ItemName.Values)protocol);
                                break;
                            case "TBL.WD_String.ItemDescription":
                                ItemDescription.Add((ItemDescription.Values)protocol);
                                break;
                            case "TBL.WD_String.EnvObjName":
                                EnvObjName.Add((EnvObjName.Values)protocol);
                                break;
                            case "TBL.WD_String.NPCName":
                                NPCName.Add((NPCName.Values)protocol);
                                break;
                            case "TBL.WD_String.NPCDescription":
                                NPCDescription.Add((NPCDescription.Values)protocol);
                                break;
                            case "TBL.WD_String.QuestName":
                                QuestName.Add((QuestName.Values)protocol);
                                break;
                            case "TBL.WD_String.QuestDescription":
                                QuestDescription.Add((QuestDescription.Values)protocol);
                                break;
                            case "TBL.WD_String.ETCMessage":
                                ETCMessage.Add((ETCMessage.Values)protocol);
                                break;
                            case "TBL.WD_String.OptionMessage":
                                OptionMessage.Add((OptionMessage.Values)protocol);
                                break;
                            case "TBL.WD_String.UnlockMessage":
                                UnlockMessage.Add((UnlockMessage.Values)protocol);
                                break;
                            case "TBL.WD_String.BuffName":
                                BuffName.Add((BuffName.Values)protocol);
                                break;
                            case "TBL.WD_String.BuffDescription":
                                BuffDescription.Add((BuffDescription.Values)protocol);
                                break;
                            case "TBL.WD_String.TooltipMessage":
                                TooltipMessage.Add((TooltipMessage.Values)protocol);
                                break;
                            case "TBL.WD_String.TutorialString":
                                TutorialString.Add((TutorialString.Values)protocol);
                                break;
                            case "TBL.WD_String.URLString":
                                URLString.Add((URLString.Values)protocol);
                                break;
                            case "TBL.WD_String.Script":
                                Script.Add((Script.Values)protocol);
                                break;
                            case "TBL.WD_String.Subtitles":
                                Subtitles.Add((Subtitles.Values)protocol);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                    System.Console.WriteLine(e.ToString());
                    throw e;
                }
            }
            stream.Close();
        }
        #endregion

    }
    public class HeroName
    {
        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.HeroNameIndex] = item;
        }

        #region excel load
        public static void ExcelLoad(string path, string language, string languageType)
        {
            int row = 0;
            int column = 0;

            ExcelImporter loader = new ExcelImporter();
            try
            {
                loader.Open(path);
                string[,] arrays = loader.GetSheet("HeroName", language);
                list.Clear();
                for (row = 4; row < arrays.GetLength(0); row++)
                {
                    Values item = new Values();
                    if (arrays[row, 0].ToUpper() == "EOF" || arrays[row, 0].Length == 0)
                    {
                        break;
                    }
                    if (arrays[row, 0][0] == '#')
                    {
                        continue;
                    }
                    item.HeroNameIndex = System.Convert.ToInt32(arrays[row, 0]); column++;
                    if (languageType == "KOR")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 2]); column++;
                    }
                    else if (languageType == "ENG")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 3]); column++;
                    }
                    else if (languageType == "THA")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 4]); column++;
                    }
                    else if (languageType == "PER")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 5]); column++;
                    }
                    else if (languageType == "ARB")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 6]); column++;
                    }

                    #region check duplicate key
                    foreach (var data in list) { if (data.HeroNameIndex == item.HeroNameIndex) throw new System.Exception("HeroName.HeroNameIndex:" + data.HeroNameIndex + ") Duplicated!!"); }
                    #endregion
                    Add(item);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(" convert failure : excel(WD_String).sheet(HeroName) row:" + (row + 1) + " col:" + System.Convert.ToChar(column + 65) +
                                                  "\n" + e.ToString());
            }
            loader.Dispose();
        }
        #endregion

        public static void ReadString(Dictionary<string, string> map)
        {

        }
        public static void WriteFile(System.IO.Stream stream)
        {
            Packet packet = new Packet();
            foreach (var item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public int HeroNameIndex;
            public string Name = string.Empty;

            public override Protocol Create()
            {
                return new Values();
            }
            public override string repository_id()
            {
                return "TBL.WD_String.HeroName";
            }
            public override void Init()
            {
                Init(this);
            }
            public static void Init(Values self)
            {
                self.HeroNameIndex = 0;
                self.Name = string.Empty;
            }
            public override ProtocolFactory factoryObject()
            {
                return Values.Factory.Instance();
            }
            public void CopyFrom(Values arg)
            {
                this.HeroNameIndex = arg.HeroNameIndex;
                this.Name = arg.Name;
            }
            public bool Compare(Values arg)
            {
                bool result = true;
                result &= HeroNameIndex == arg.HeroNameIndex;
                result &= Name == arg.Name;
                return result;
            }
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, this);
                Write(packet, this);
            }
            public override void ReadPacket(Packet packet)
            {
                Values self = this;
                Read(packet, ref self);
            }
            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.HeroNameIndex);
                Protocol.Write(packet, arg.Name);
            }
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.HeroNameIndex);
                Protocol.Read(packet, ref arg.Name);
            }

            public class Factory : ReaL.ProtocolFactory
            {
                public static Factory selfInstance = null;
                public static void Init()
                {
                    if (selfInstance != null) { return; }
                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 0, new Factory());
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_String.HeroName";
                }
                public override ReaL.Protocol Create()
                {
                    return new Values(); ;
                }
            }
        }

    }
    public class HeroDescription
    {
        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.HeroDescriptionIndex] = item;
        }

        #region excel load
        public static void ExcelLoad(string path, string language, string languageType)
        {
            int row = 0;
            int column = 0;

            ExcelImporter loader = new ExcelImporter();
            try
            {
                loader.Open(path);
                string[,] arrays = loader.GetSheet("HeroDescription", language);
                list.Clear();
                for (row = 4; row < arrays.GetLength(0); row++)
                {
                    Values item = new Values();
                    if (arrays[row, 0].ToUpper() == "EOF" || arrays[row, 0].Length == 0)
                    {
                        break;
                    }
                    if (arrays[row, 0][0] == '#')
                    {
                        continue;
                    }
                    item.HeroDescriptionIndex = System.Convert.ToInt32(arrays[row, 0]); column++;
                    if (languageType == "KOR")
                    {
                        item.Description = System.Convert.ToString(arrays[row, 2]); column++;
                    }
                    else if (languageType == "ENG")
                    {
                        item.Description = System.Convert.ToString(arrays[row, 3]); column++;
                    }
                    else if (languageType == "THA")
                    {
                        item.Description = System.Convert.ToString(arrays[row, 4]); column++;
                    }
                    else if (languageType == "PER")
                    {
                        item.Description = System.Convert.ToString(arrays[row, 5]); column++;
                    }
                    else if (languageType == "ARB")
                    {
                        item.Description = System.Convert.ToString(arrays[row, 6]); column++;
                    }

                    #region check duplicate key
                    foreach (var data in list) { if (data.HeroDescriptionIndex == item.HeroDescriptionIndex) throw new System.Exception("HeroDescription.HeroDescriptionIndex:" + data.HeroDescriptionIndex + ") Duplicated!!"); }
                    #endregion
                    Add(item);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(" convert failure : excel(WD_String).sheet(HeroDescription) row:" + (row + 1) + " col:" + System.Convert.ToChar(column + 65) +
                                                  "\n" + e.ToString());
            }
            loader.Dispose();
        }
        #endregion

        public static void ReadString(Dictionary<string, string> map)
        {

        }
        public static void WriteFile(System.IO.Stream stream)
        {
            Packet packet = new Packet();
            foreach (var item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public int HeroDescriptionIndex;
            public string Description = string.Empty;

            public override Protocol Create()
            {
                return new Values();
            }
            public override string repository_id()
            {
                return "TBL.WD_String.HeroDescription";
            }
            public override void Init()
            {
                Init(this);
            }
            public static void Init(Values self)
            {
                self.HeroDescriptionIndex = 0;
                self.Description = string.Empty;
            }
            public override ProtocolFactory factoryObject()
            {
                return Values.Factory.Instance();
            }
            public void CopyFrom(Values arg)
            {
                this.HeroDescriptionIndex = arg.HeroDescriptionIndex;
                this.Description = arg.Description;
            }
            public bool Compare(Values arg)
            {
                bool result = true;
                result &= HeroDescriptionIndex == arg.HeroDescriptionIndex;
                result &= Description == arg.Description;
                return result;
            }
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, this);
                Write(packet, this);
            }
            public override void ReadPacket(Packet packet)
            {
                Values self = this;
                Read(packet, ref self);
            }
            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.HeroDescriptionIndex);
                Protocol.Write(packet, arg.Description);
            }
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.HeroDescriptionIndex);
                Protocol.Read(packet, ref arg.Description);
            }

            public class Factory : ReaL.ProtocolFactory
            {
                public static Factory selfInstance = null;
                public static void Init()
                {
                    if (selfInstance != null) { return; }
                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 1, new Factory());
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_String.HeroDescription";
                }
                public override ReaL.Protocol Create()
                {
                    return new Values(); ;
                }
            }
        }

    }
    public class SoldierName
    {
        public static List<Values> list = new List<Values>();
        public static Dictionary<int, Values> map = new Dictionary<int, Values>();
        public static void Add(Values item)
        {
            list.Add(item);
            map[item.SoldierNameIndex] = item;
        }

        #region excel load
        public static void ExcelLoad(string path, string language, string languageType)
        {
            int row = 0;
            int column = 0;

            ExcelImporter loader = new ExcelImporter();
            try
            {
                loader.Open(path);
                string[,] arrays = loader.GetSheet("SoldierName", language);
                list.Clear();
                for (row = 4; row < arrays.GetLength(0); row++)
                {
                    Values item = new Values();
                    if (arrays[row, 0].ToUpper() == "EOF" || arrays[row, 0].Length == 0)
                    {
                        break;
                    }
                    if (arrays[row, 0][0] == '#')
                    {
                        continue;
                    }
                    item.SoldierNameIndex = System.Convert.ToInt32(arrays[row, 0]); column++;
                    if (languageType == "KOR")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 2]); column++;
                    }
                    else if (languageType == "ENG")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 3]); column++;
                    }
                    else if (languageType == "THA")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 4]); column++;
                    }
                    else if (languageType == "PER")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 5]); column++;
                    }
                    else if (languageType == "ARB")
                    {
                        item.Name = System.Convert.ToString(arrays[row, 6]); column++;
                    }

                    #region check duplicate key
                    foreach (var data in list) { if (data.SoldierNameIndex == item.SoldierNameIndex) throw new System.Exception("SoldierName.SoldierNameIndex:" + data.SoldierNameIndex + ") Duplicated!!"); }
                    #endregion
                    Add(item);
                }
            }
            catch (System.Exception e)
            {
                throw new System.Exception(" convert failure : excel(WD_String).sheet(SoldierName) row:" + (row + 1) + " col:" + System.Convert.ToChar(column + 65) +
                                                  "\n" + e.ToString());
            }
            loader.Dispose();
        }
        #endregion

        public static void ReadString(Dictionary<string, string> map)
        {

        }
        public static void WriteFile(System.IO.Stream stream)
        {
            Packet packet = new Packet();
            foreach (var item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(true);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        [System.Serializable]
        public class Values : ReaL.Protocol
        {
            public int SoldierNameIndex;
            public string Name = string.Empty;

            public override Protocol Create()
            {
                return new Values();
            }
            public override string repository_id()
            {
                return "TBL.WD_String.SoldierName";
            }
            public override void Init()
            {
                Init(this);
            }
            public static void Init(Values self)
            {
                self.SoldierNameIndex = 0;
                self.Name = string.Empty;
            }
            public override ProtocolFactory factoryObject()
            {
                return Values.Factory.Instance();
            }
            public void CopyFrom(Values arg)
            {
                this.SoldierNameIndex = arg.SoldierNameIndex;
                this.Name = arg.Name;
            }
            public bool Compare(Values arg)
            {
                bool result = true;
                result &= SoldierNameIndex == arg.SoldierNameIndex;
                result &= Name == arg.Name;
                return result;
            }
            public override void WritePacket(Packet packet)
            {
                Protocol.Write(packet, this);
                Write(packet, this);
            }
            public override void ReadPacket(Packet packet)
            {
                Values self = this;
                Read(packet, ref self);
            }
            public static void Write(Packet packet, Values arg)
            {
                Protocol.Write(packet, arg.SoldierNameIndex);
                Protocol.Write(packet, arg.Name);
            }
            public static void Read(Packet packet, ref Values arg)
            {
                Protocol.Read(packet, ref arg.SoldierNameIndex);
                Protocol.Read(packet, ref arg.Name);
            }

            public class Factory : ReaL.ProtocolFactory
            {
                public static Factory selfInstance = null;
                public static void Init()
                {
                    if (selfInstance != null) { return; }
                    selfInstance = (Factory)ProtocolBroker.registProtocolFactory("WD_String", 2, new Factory());
                }
                public static Factory Instance()
                {
                    return selfInstance;
                }

                public override string repository_id()
                {
                    return "TBL.WD_String.SoldierName";
                }
                public override ReaL.Protocol Create()
                {
                    return new Values(); ;
                }
            }
        }

    }

} // namespace
