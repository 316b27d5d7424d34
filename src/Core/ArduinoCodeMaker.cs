/*
 * Turns the ladder grid held by ComponentManager into the text of an Arduino sketch. GetCode scans
 * the grid once to emit pin defines, globals and setup() lines for switches, coils, timers,
 * counters and reset switches, then adds helper functions for resetting, counting and timing.
 * NetListGenerator.Sythesis_Output supplies one boolean assignment per output-like cell, and these
 * go at the top of loop(). Repeated contact names are suffixed for the synthesis and restored
 * afterwards. The three static flags carry what the scan found to the later steps of the same
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Seqduino.Core
{
    static class ArduinoCodeMaker
    {
        /// <summary>
        /// Shared across calls; all three are cleared at the start of GetCode.
        /// </summary>
        static bool IsTimerExist;
        static bool IsCounterExist;
        static bool IsResetSWExist;

        /// <summary>
        /// Selects how DebugPrintVar prints a variable: IO prints its own value, while TimerCount
        /// and CounterCount print the done flag __name and the running count _name.
        /// </summary>
        enum VarType
        {
            IO = 1,
            TimerCount = 2,
            CounterCount
        }

        /// <summary>
        /// Builds the body of the sketch's debug_print(): a line starting with "&amp;", then label
        /// and value pairs separated by commas, and ending with "#" and a newline. For an input X1
        /// and a timer T1 it prints "X1", X1, "T1", __T1, "_T1" and _T1 in that order, so the
        /// serial side can split the line on commas.
        /// </summary>
        static string DebugPrintVar(List<(string, VarType)> varlist)
        {
            StringBuilder s = new StringBuilder();

            s.Append("Serial.print(\"&\");");
            for(int i=0; i < varlist.Count; i++)
            {
                if(varlist[i].Item2 == VarType.IO)
                {
                    s.AppendFormat("Serial.print(\"{0}\"); Serial.print(\",\"); Serial.print({1});  Serial.print(\",\"); ", varlist[i].Item1, varlist[i].Item1);
                }
                else if(varlist[i].Item2 == VarType.CounterCount || varlist[i].Item2 == VarType.TimerCount)
                {
                    s.AppendFormat("Serial.print(\"{0}\");  Serial.print(\",\"); Serial.print(__{1});  Serial.print(\",\");", varlist[i].Item1, varlist[i].Item1);
                    s.AppendFormat("Serial.print(\"_{0}\");  Serial.print(\",\"); Serial.print(_{1});  Serial.print(\",\"); ", varlist[i].Item1, varlist[i].Item1);
                }
            }
            // Trims the tail of the last pair before the "#" terminator is appended.
            s.Remove(s.Length - 21, 21);
            s.Append("Serial.println(\"#\");");
            s.AppendLine();


            return s.ToString();
        }

        static void AddDebugVar(string var, VarType type, List<(string, VarType)> varlist)
        {
            // The first type registered for a name is kept; later calls with the same name change
            // nothing, whatever type they pass.
            if (varlist.FindIndex(x => var == x.Item1) == -1)
            {
                varlist.Add((var, type));
            }
        }

        /// <summary>
        /// コードを返す関数
        /// </summary>
        /// <param name="cm"></param>
        /// <returns></returns>
        public static string GetCode(ComponentManager cm)
        {
            // The error flag is dropped here, so a caller of this overload gets error text and
            // sketch text through the same return value.
            bool err = false;

            return GetCode(cm, ref err);
        }

        /// <summary>
        /// Returns the sketch source. On failure it returns the collected messages with err set to
        /// true. An exception returns its message with err set too. ReportPer is
        /// the number of loop() passes between debug reports.
        /// </summary>
        public static string GetCode(ComponentManager cm, ref bool err, bool DebugMode = false, int ReportPer = 1000, bool isRun_Err_Mode = false)
        {
            // Collects failures from the preset checks and from Sythesis_Output; it is copied to
            // err only on the error return.
            bool _ERR = false;

            string ErrMsg = "";

            IsTimerExist = false;
            IsCounterExist = false;
            IsResetSWExist = false;

            // The sketch is assembled from these buffers in a fixed order: defines (code_vars) and
            // then globals (code_vars_decl) at file scope, code_vars_init inside setup(),
            // code_output followed by code_loop inside loop(), and code_func after loop().
            StringBuilder code_vars = new StringBuilder();
            StringBuilder code_vars_decl = new StringBuilder();
            StringBuilder code_vars_init = new StringBuilder();//ピンのモード設定

            //スケッチを作成 loop()の中身
            StringBuilder code_output = new StringBuilder();
            StringBuilder code_loop = new StringBuilder();
            StringBuilder code_func = new StringBuilder();

            List<Component> outputs = new List<Component>();
            List<Component> timers = new List<Component>();
            List<Component> counters = new List<Component>();
            List<Component> resetsws = new List<Component>();

            // Names of contacts that also name an output-like cell; only the keys are read, the
            // "Relay" value is not.
            Dictionary<string, string> directionDic = new Dictionary<string, string>();

            // Variables shown by debug_print, in the order they were first added.
            List<(string, VarType)> varlist = new List<(string, VarType)>();

            try
            {
                // The generator holds cm.Com itself, so the renames made to cm.Com further down
                // are seen by Sythesis_Output.
                NetListGenerator nlg = new NetListGenerator(cm.Com);


                //最終出力部位置
                var outputComponents = nlg.GetOutputComponent();



                // Output-like cells (coils, timers, counters, reset switches) grouped by name; a
                // contact whose name is a key here reads that cell's variable instead of a pin.
                MultiMap<string, RowColumn> outcom = new MultiMap<string, RowColumn>();

                //出力装置の取得
                for (int i = 0; i < outputComponents.Count; i++)
                {
                    outcom.Add(cm.Com[outputComponents[i].row][outputComponents[i].column].name, outputComponents[i]);
                }


                //出力かもしれない部位の取得
                foreach (var Row in cm.Com)
                {
                    foreach (Component cominfo in Row)
                    {
                        //スイッチしかほんとうは行けないやつ

                        if (cominfo.type == Components.aSwitch || cominfo.type == Components.bSwitch)
                        {
                            // A- and b-contacts whose name is also driven by an output are
                            // recorded here. They later get no pin of their own, and the Output is
                            // not written to a pin either.
                            if (outcom.ContainsKey(cominfo.name) && !directionDic.ContainsKey(cominfo.name))
                            {
                                directionDic.Add(cominfo.name, "Relay");
                            }
                        }
                    }
                }

                // Second pass emits per-cell code. Contacts named after an output-like cell get no
                // #define, so in the sketch their name refers to the int declared for that cell.
                foreach (var Row in cm.Com)
                {
                    foreach (Component cominfo in Row)
                    {
                        switch (cominfo.type)
                        {
                            case Components.wire:
                            case Components.END:
                            case Components.netlist:
                            case Components.None:
                            case Components.ORWire:
                                break;
                            default:
                                if (cominfo.type == Components.aSwitch || cominfo.type == Components.bSwitch)
                                {
                                    //出力扱いする部品
                                    //OUTPUT命令での出力として使われていたらコードから除く
                                    if (!outcom.ContainsKey(cominfo.name))
                                    {
                                        // For input pins with QinputPullUp, the define inverts the
                                        // read, so a LOW pin reads as 1, and INPUT_PULLUP enables
                                        // the internal pull-up. Without it the pin level is read
                                        // as it is.
                                        if (cominfo.portDirection == PortDirection.IN)
                                        {

                                            if (cominfo.QinputPullUp)
                                            {
                                                code_vars.AppendFormat("#define {0} ({1})", cominfo.name, "!digitalRead(" + cominfo.Actual_Arduino_Port + ")");
                                                code_vars.AppendLine();
                                                code_vars_init.AppendFormat("pinMode({0}, {1});", cominfo.Actual_Arduino_Port, "INPUT_PULLUP");
                                                code_vars_init.AppendLine();
                                            }
                                            else
                                            {
                                                code_vars.AppendFormat("#define {0} ({1})", cominfo.name, "digitalRead(" + cominfo.Actual_Arduino_Port + ")");
                                                code_vars.AppendLine();
                                                code_vars_init.AppendFormat("pinMode({0}, {1});", cominfo.Actual_Arduino_Port, "INPUT");
                                                code_vars_init.AppendLine();
                                            }

                                            AddDebugVar(cominfo.name, VarType.IO, varlist);

                                        }
                                        else
                                        {
                                            // Any other direction sets the pin to OUTPUT, drives
                                            // it low in setup(), and still reads it back with
                                            // digitalRead through the define.
                                            code_vars.AppendFormat("#define {0} ({1})", cominfo.name, "digitalRead(" + cominfo.Actual_Arduino_Port + ")");
                                            code_vars.AppendLine();
                                            code_vars_init.AppendFormat("pinMode({0}, {1});", cominfo.Actual_Arduino_Port, "OUTPUT");
                                            code_vars_init.AppendLine();
                                            code_vars_init.AppendFormat("digitalWrite({0}, 0);", cominfo.Actual_Arduino_Port);
                                            code_vars_init.AppendLine();

                                            AddDebugVar(cominfo.name, VarType.IO, varlist);

                                        }
                                    }
                                }
                                else if (cominfo.type == Components.Output && !IsNameInList(outputs, cominfo.name))
                                {
                                    // Coils that share a name drive one variable, declared once.
                                    outputs.Add(cominfo);
                                    // Coils become plain int globals set by the synthesized
                                    // expressions. Unless a contact uses the same name, loop()
                                    // then copies the variable to the coil's pin after those
                                    // expressions have run.
                                    code_vars_decl.AppendFormat("int {0} = {1};\r\n", cominfo.name, "0");
                                    if (!directionDic.ContainsKey(cominfo.name))
                                    {
                                        code_vars_init.AppendFormat("pinMode({0}, {1});", cominfo.Actual_Arduino_Port, "OUTPUT");
                                        code_vars_init.AppendLine();
                                        code_vars_init.AppendFormat("digitalWrite({0}, 0);", cominfo.Actual_Arduino_Port);
                                        code_vars_init.AppendLine();

                                        code_loop.AppendFormat("digitalWrite({0}, {1});", cominfo.Actual_Arduino_Port, cominfo.name);
                                        code_loop.AppendLine();

                                        AddDebugVar(cominfo.name, VarType.IO, varlist);

                                    }
                                }

                                else if (cominfo.type == Components.timer)
                                {
                                    //タイマー
                                    code_vars_decl.AppendFormat("int {0} = {1};\r\n", cominfo.name, "0");

                                    // Timers and counters get their int variable here; the count,
                                    // the done flag and the helper code are emitted after the
                                    // scan.
                                    IsTimerExist = true;
                                    timers.Add(cominfo);



                                }
                                else if (cominfo.type == Components.counter)
                                {
                                    //カウンター
                                    code_vars_decl.AppendFormat("int {0} = {1};\r\n", cominfo.name, "0");

                                    IsCounterExist = true;
                                    counters.Add(cominfo);
                                }
                                else if (cominfo.type == Components.reset)
                                {
                                    //リセットスイッチ
                                    IsResetSWExist = true;
                                    // Reset switches get their variable declared in the ResetSW
                                    // block below.
                                    resetsws.Add(cominfo);
                                }
                                break;
                        }
                    }
                }


                if (IsResetSWExist)
                {
                    code_func.Append("\n void ResetSW(){ \n");
                    for (int i = 0; i < resetsws.Count; i++)
                    {
                        code_vars_decl.AppendFormat("int {0} = 0;\r\n", resetsws[i].name);
                        // The reset's Time field holds the name of the timer or counter to clear.
                        // For a reset R whose Time is T1 this emits if(R){ __T1 = 0; _T1 = 0; },
                        // clearing both the done flag and the count.
                        code_func.AppendFormat("\n if({0}){{ _{1} = 0;\n {1} = 0;\n}} \n", resetsws[i].name, "_" + resetsws[i].Time);
                    }
                    code_func.Append("\n} \n");
                    // ResetSW() is added before DoCount() in loop(), so a reset takes effect
                    // before any counting in the same pass.
                    code_loop.AppendLine("ResetSW();");
                }

                if (IsCounterExist)
                {
                    StringBuilder countertext = new StringBuilder();
                    StringBuilder oldtext = new StringBuilder();
                    for (int i = 0; i < counters.Count; i++)
                    {
                        code_vars_decl.AppendFormat("int __{0} = 0;\r\n", counters[i].name);
                        code_vars_decl.AppendFormat("int _{0} = 0;\r\n", counters[i].name);
                        code_vars_decl.AppendFormat("int old_{0} = 0;\r\n", counters[i].name);
                        // Counts rising edges: _C goes up only when C is true and old_C is 0, and
                        // __C, the done flag read by the counter's contacts, becomes 1 once _C
                        // equals the preset. With a preset of 3, the third off-to-on change of C
                        // sets __C, and it stays set until a reset clears it.
                        countertext.AppendFormat("if ({0}  &&  old_{0} == 0) {{ \r\n _{0}++;  old_{0} = 1;\r\n}}\r\n if(_{0} == {1}){{\r\n __{0} = 1; \r\n}}\r\n\r\n", counters[i].name, counters[i].Time);
                        // old_C = C; is placed in loop() right after DoCount(), so old_C holds
                        // this pass's value for the next pass's edge test.
                        oldtext.AppendFormat("old_{0} = {0}; \r\n", counters[i].name);

                        // Presets are pasted into the sketch as numbers, so anything that is not
                        // plain digits is reported as an error.
                        if (!CheckTimer(counters[i].Time))
                        {
                            _ERR = true;
                            ErrMsg += "コンパイルエラー:: " + counters[i].name + "のカウンターのカウント数が正しくありません。数字のみを設定してください。\r\n\r\n";
                        }
                    }

                    code_func.Append("\n void DoCount(){ \n");
                    code_func.AppendFormat("\n {0}", countertext.ToString());
                    code_func.Append("\n} \n");
                    code_loop.AppendLine("DoCount();");
                    code_loop.AppendLine(oldtext.ToString());
                }



                if (IsTimerExist)
                {
                    // Timers use the MsTimer2 library, so its include is put ahead of every
                    // define.
                    code_vars.Insert(0, "#include <MsTimer2.h> \r\n");
                    StringBuilder timertext = new StringBuilder();

                    for (int i = 0; i < timers.Count; i++)
                    {
                        code_vars_decl.AppendFormat("int __{0} = 0;\r\n", timers[i].name);
                        code_vars_decl.AppendFormat("static int _{0} = 0;\r\n", timers[i].name);
                        // Runs in the timer interrupt. While T is true, _T counts ticks; when T
                        // goes false, both _T and __T drop to 0; and __T is set once _T equals the
                        // preset. With the 100 ms tick below, a preset of 30 sets __T after about
                        // 3 s of T staying on.
                        timertext.AppendFormat("if ({0}) {{ \r\n _{0}++; \r\n}}else{{\r\n _{0} = 0;__{0} = 0; \r\n}}\r\n if(_{0} == {1}){{\r\n __{0} = 1; \r\n}}\r\n\r\n", timers[i].name, timers[i].Time);

                        if (!CheckTimer(timers[i].Time))
                        {
                            _ERR = true;
                            ErrMsg += "コンパイルエラー:: " + timers[i].name + "のタイマーカウント数が正しくありません。数字のみを設定してください。\r\n\r\n";
                        }
                    }

                    code_func.AppendFormat("void timer_int()\r\n{{\r\n  \r\n  \r\n {0} \r\n }}\r\n", timertext.ToString());
                    // The tick length set here is what converts a timer preset into time.
                    code_vars_init.AppendLine("MsTimer2::set(100, timer_int); //100 ms interval \r\nMsTimer2::start();");
                }

                // Gives every repeated contact name a unique suffix before synthesis, because the
                // replace lists built there are keyed by cell name. The suffix counter is shared
                // by all names, so contacts A, A, B, B become A, A__0, B, B__1. namechange maps
                // each new name back to the old one.
                int suffix_number = 0;
                Dictionary<string, string> components_names = new Dictionary<string, string>();

                Dictionary<string, string> namechange = new Dictionary<string, string>();

                //同じ名前がある部品に対してになまえを付属する 出力部位なので
                for (int row = 0; row < cm.Com.Count; row++)
                {
                    for (int column = 0; column < cm.Com[row].Count; column++)
                    {
                        //2019/01/20 : 名称変更をできるように、こちらにも設定。

                        if (cm.Com[row][column].type == Components.aSwitch || cm.Com[row][column].type == Components.bSwitch)
                        {
                            if (components_names.ContainsKey(cm.Com[row][column].name))
                            {
                                string temp = cm.Com[row][column].name;
                                cm.Com[row][column].name += "__" + (suffix_number++).ToString();
                                namechange.Add(cm.Com[row][column].name, temp);
                            }
                            else
                            {
                                //同じ名前が入力扱いにされるパターン
                                components_names.Add(cm.Com[row][column].name, cm.Com[row][column].name);

                            }
                        }
                    }
                }

                // Timers and counters are passed so that contacts carrying their names are turned
                // into reads of the done flag __name.
                List<Component> addcomps = new List<Component>();
                addcomps.AddRange(timers);
                addcomps.AddRange(counters);

                for (int i = 0; i < outputComponents.Count; i++)
                {
                    // Each output-like cell gives one statement, such as Y1 = X1 && !X2;, placed
                    // at the start of loop().
                    code_output.AppendFormat("{0};", nlg.Sythesis_Output(outputComponents[i], cm.Or, addcomps, ref _ERR, namechange));
                    code_output.AppendLine();
                }
                if (_ERR)
                {
                    ErrMsg += string.Format("{0}\r\n\r\n", nlg.Sythesis_Output(outputComponents[0], cm.Or, addcomps, ref _ERR, namechange));
                }
                //Dictionary型で変える
                for (int row = 0; row < cm.Com.Count; row++)
                {
                    for (int column = 0; column < cm.Com[row].Count; column++)
                    {
                        //2019/01/20 : 名称変更をできるように、こちらにも設定。
                        if (cm.Com[row][column].type == Components.aSwitch || cm.Com[row][column].type == Components.bSwitch)
                        {
                            // Restores the names changed above, so cm.Com leaves GetCode with its
                            // names as before. This runs ahead of the error return, so it also
                            // happens when synthesis failed.
                            if (namechange.ContainsKey(cm.Com[row][column].name))
                            {
                                cm.Com[row][column].name = namechange[cm.Com[row][column].name];
                            }
                        }
                    }
                }

                // Errors stop here, before any debug or wait code is added.
                if (_ERR)
                {
                    err = _ERR;
                    return ErrMsg;
                }

                //デバッグオプションで他のものもつける
                if (DebugMode)
                {
                    //シリアル
                    code_vars_init.AppendLine("Serial.begin(115200);");

                    //タイマーのデバッグ変数
                    for (int i = 0; i < timers.Count; i++)
                    {
                        // Timers and counters are listed after the switch and coil variables added
                        // during the scan, so debug_print shows them in that order.
                        AddDebugVar(timers[i].name, VarType.TimerCount, varlist);
                    }

                    //カウンターのデバッグ変数
                    for (int i = 0; i < counters.Count; i++)
                    {
                        AddDebugVar(counters[i].name, VarType.CounterCount, varlist);
                    }

                    //リセットスイッチの表示フラグ
                    for (int i = 0; i < resetsws.Count; i++)
                    {
                        AddDebugVar(resetsws[i].name, VarType.IO, varlist);
                    }

                    //スイッチなどのデバッグ変数
                    foreach (KeyValuePair<string, string> kvp in directionDic)
                    {
                        // The coils of contacts that share an output's name were not added for
                        // debug during the scan, so they are added here.
                        AddDebugVar(kvp.Key, VarType.IO, varlist);
                    }

                    // ___Cnt counts loop() passes. It counts up to ReportPer and prints on the
                    // pass after that, so ReportPer = 1000 gives a report every 1001 passes.
                    code_vars_decl.AppendLine("int ___Cnt = 0;");
                    code_loop.AppendFormat("if(___Cnt == {0} ) {{___Cnt = 0; debug_print(); }} else {{ ___Cnt++; }}\r\n", ReportPer);
                    //シリアルレポート関数
                    code_func.AppendFormat("\r\nvoid debug_print(){{\r\n{0}\r\n}}", DebugPrintVar(varlist));
                }

                // Makes setup() wait until pin 12 reads HIGH. The wait is appended last, so all
                // other pin setup and MsTimer2::start() have already run, and the timer interrupt
                // is ticking while it waits.
                if (isRun_Err_Mode)
                {
                    code_vars_init.Append("pinMode(12, INPUT);\n while(1){if(digitalRead(12) == HIGH){break;}}\n");
                }


                // Final layout: defines and globals, then setup(), then loop() with the
                // synthesized assignments followed by pin writes and helper calls, then the helper
                // function bodies.
                return string.Format(
                "{0}\r\nvoid setup() \r\n{{\r\n{1}\r\n}}\r\nvoid loop() \r\n{{\r\n{2}\r\n}}\r\n {3}",
                code_vars.ToString() + code_vars_decl.ToString(),
                code_vars_init.ToString(),
                code_output.ToString() + code_loop.ToString(),
                code_func.ToString()
                );


            }
            catch (Exception e)
            {
                // Any exception, from the grid scan or from synthesis, becomes an error result
                // holding only its message.
                err = true;
                return e.Message;
            }

        }

        /// <summary>
        /// すでに同じ名前の部品がリストにあるか調べる
        /// </summary>
        /// <param name="components"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        static bool IsNameInList(List<Component> components, string name)
        {
            // Linear search by exact name, used so that coils sharing a name are declared only
            // once.
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i].name == name)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only for a non-empty string of ASCII digits. Checks each character, so "12a" and a
        /// full-width "１２" fail and "007" passes.
        /// </summary>
        static bool CheckTimer(string cnt)
        {
            // An empty preset is rejected first, because zero digit matches would otherwise equal
            // a zero length.
            if (cnt.Length == 0) return false;

            return Regex.Matches(cnt, @"[0-9]").Count == cnt.Length;
        }
    }
}
