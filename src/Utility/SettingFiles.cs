/*
 * Holds user preferences as public fields. The class is serializable, so File.ReadPrefrence and
 * SavePrefrence can store it whole with BinaryFormatter.
 */
using Seqduino.Core;
using System;
using System.Reflection;

namespace Seqduino.Utility
{
    [Obfuscation(Exclude = true, Feature = "-rename")]
    [Serializable]
    public class SettingFiles
    {
        public string ArduinoDir;
        public string Tmpdir;
        public string SettingFilePath;
        public bool IsCAPTIALNAME;
        public bool IsCAPTIALYMXNAME;
        public bool IsRUN_ERR_Mode_ON;
        public bool QSummaryShow;
        public ArduinoCommander.Boards Boards;

        public SettingFiles()
        {

        }
    }
}
