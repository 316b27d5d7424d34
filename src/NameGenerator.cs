/*
 * Hands out component names such as R3 or X0 from running counters: one per Components value for
 * letter-plus-number names, and two shared counters for X and Y names. CreateName picks the
 * scheme, and each call advances the counter it used. The class is serializable, so the counters
 * are stored with the object and numbering resumes where it stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Seqduino
{
    [Obfuscation(Exclude = true, Feature = "-rename")]
    [Serializable]
    public class NameGenerator
    {
        /// <summary>
        /// Holds one counter per Components value, indexed by the value cast to int. The
        /// constructor sizes it from the enum's member count.
        /// </summary>
        public List<int> name_index = new List<int>();
        /// <summary>
        /// Holds two counters: index 0 numbers X names and index 1 numbers Y names.
        /// </summary>
        public List<int> name_index_XY = new List<int>();

        public NameGenerator()
        {
            for (var i = 0; i < Enum.GetValues(typeof(Components)).Length; i++)
            {
                name_index.Add(0);
            }
            for (var i = 0; i < 2; i++)
            {
                name_index_XY.Add(0);
            }
        }

        public string CreateName(Components c,bool IsXY = true)
        {
            if (IsXY)
            {
                return CreateNameXYMode(c);
            }
            else
            {
                return CreateNameABMode(c);
            }
        }


        public string CreateNameABMode(Components c)
        {
            VERSION_COMPATIBLE();
            // Joins the enum name's first character to the current count. With Relay's counter at
            // 3 this yields "R3", and the counter moves to 4.
            string n = c.ToString().Substring(0, 1) + name_index[(int)c].ToString();
            name_index[(int)c]=name_index[(int)c] + 1;
            return n;
        }

        public string CreateNameXYMode(Components c)
        {
            VERSION_COMPATIBLE();

            var n = "";

            // Both switch kinds share the X counter, so an aSwitch followed by a bSwitch become X0
            // and X1. Relays, timers and outputs likewise share Y, and every other component falls
            // back to per-kind naming.
            if(c== Components.aSwitch || c == Components.bSwitch)
            {
                n = "X" + name_index_XY[0].ToString();
                name_index_XY[0] = name_index_XY[0] + 1;
            }
            else if (c == Components.Relay || c == Components.timer || c == Components.Output)
            {
                n = "Y" + name_index_XY[1].ToString();
                name_index_XY[1] = name_index_XY[1] + 1;
            }
            else
            {
                n = CreateNameABMode(c);
            }

            return n;
        }

        /// <summary>
        /// Runs before each name is built so that restored lists with too few entries can still be
        /// indexed. The X/Y list is replaced by two zeros when it is null or shorter than two, and
        /// name_index gets two more zero counters when it holds fewer than 14.
        /// </summary>
        private void VERSION_COMPATIBLE()
        {
            if(name_index_XY == null || name_index_XY.Count < 2)
            {
                name_index_XY = new List<int>();
                for (var i = 0; i < 2; i++)
                {
                    name_index_XY.Add(0);
                }
            }

            if (name_index == null || name_index.Count < 14)
            {
                for (var i = 0; i < 2; i++)
                {
                    name_index.Add(0);
                }
            }
        }


    }
}
