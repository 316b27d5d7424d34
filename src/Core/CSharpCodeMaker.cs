/*
 * Turns the component grid in cm.Com into the source of a simulator client program, spliced into
 * an embedded text template. GetCode walks the grid several times: it sorts switches into read
 * inputs and relays, declares globals for outputs, timers, counters and reset switches, and builds
 * helper methods for counting, timing, resetting and debug printing. NetListGenerator then
 * synthesizes one statement per output cell. Switch names repeated across cells are made unique on
 * the shared grid during synthesis and restored afterwards, and any errors from count checks or
 * synthesis are joined into one message that is returned in place of code.
 */
using System;
using System.Reflection;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Seqduino.Core
{
    class CSharpCodeMaker
    {
        /// <summary>
        /// These flags are static; all three are cleared at the start of each GetCode call.
        /// </summary>
        private static bool IsTimerExist = false;
        private static bool IsCounterExist = false;
        private static bool IsResetSWExist = false;

        /// <summary>
        /// Selects how DebugPrintVar reports a name: IO prints one value, while TimerCount and
        /// CounterCount print two, the done flag __name and the count _name.
        /// </summary>
        private enum VarType
        {
            IO = 1,
            TimerCount = 2,
            CounterCount = 3
        }

        /// <summary>
        /// Builds the body of debug_print: one serial line that starts with "&amp;", lists
        /// name,value pairs separated by commas and ends with "#". For a counter C the pair is
        /// written twice, as C with __C's value and _C with _C's value.
        /// </summary>
        private static String DebugPrintVar(List<(string, VarType)> varlist)
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.Append("Serial.print(\"&\");");
            for (int i = 0; i < varlist.Count; i++)
            {
                if (varlist[i].Item2 == VarType.IO)
                {
                    strBuilder.AppendFormat("Serial.print(\"{0}\"); Serial.print(\",\"); Serial.print({1});  Serial.print(\",\"); ",
                        varlist[i].Item1, varlist[i].Item1);
                }
                else if (varlist[i].Item2 == VarType.CounterCount ||
                    varlist[i].Item2 == VarType.TimerCount)
                {
                    strBuilder.AppendFormat("Serial.print(\"{0}\");  Serial.print(\",\"); Serial.print(__{1});  Serial.print(\",\");"
                        , varlist[i].Item1, varlist[i].Item1);
                    strBuilder.AppendFormat("Serial.print(\"_{0}\");  Serial.print(\",\"); Serial.print(_{1});  Serial.print(\",\"); "
                        , varlist[i].Item1, varlist[i].Item1);
                }
            }
            if (varlist.Count > 0)
            {
                // Both formats end with two spaces plus Serial.print(","); and a space, 21
                // characters, so this drops only the last separator. For a single IO variable X
                // the line becomes &X,<value of X>#. With an empty list nothing is removed and the
                // line is just &#.
                strBuilder.Remove(strBuilder.Length - 21, 21);
            }
            strBuilder.Append("Serial.println(\"#\");");
            strBuilder.AppendLine("");
            return strBuilder.ToString();
        }



        /// <summary>
        /// Adds a name only once, and the first type given for it is kept, so a later call with the
        /// same name and another VarType changes nothing.
        /// </summary>
        private static void AddDebugVar(string var, VarType type, List<(string, VarType)> varlist)
        {
            int idx = varlist.FindIndex((x) => var == x.Item1);
            if (idx == -1)
            {
                varlist.Add((var, type));
            }
        }

        /// <summary>
        /// コードを返す
        /// </summary>
        /// <param name="cm"></param>
        /// <param name="err"></param>
        /// <param name="DebugMode">デバッグ機能追加</param>
        /// <param name="ReportPer">デバッグ機能追加</param>
        /// <param name="isRun_Err_Mode"></param>
        /// <returns> 選択したポート情報コードリスト And 変数名リスト </returns>
        public static (String, List<string>) GetCode(ComponentManager cm, ref bool err,
            bool DebugMode = false, int ReportPer = 1000, bool isRun_Err_Mode = false)
        {
            /// ---------------------------------
            /// Var Definition
            /// ---------------------------------
            bool is_err = false;
            String err_message = "";
            IsTimerExist = false;
            IsCounterExist = false;
            IsResetSWExist = false;
            StringBuilder sb_global = new StringBuilder();  // グローバル変数
            StringBuilder sb_global_local = new StringBuilder();  // グローバル変数
            StringBuilder sb_setup = new StringBuilder();   // セットアップ
            StringBuilder sb_loop = new StringBuilder();    // システムの変数比較を書いてる部分
            StringBuilder sb_send_counter = new StringBuilder();    // 送信部分を書いてる部分
            StringBuilder sb_method = new StringBuilder();  // メソッド
            List<Component> timer = new List<Component>();     //timer_intを生成するために使用するリスト
            List<Component> counter = new List<Component>();
            List<Component> resetSW = new List<Component>();
            // Its keys are switch names that also name an output cell, so they act as relays.
            // Those switches are never read from a pin, and an Output with such a name gets no
            // debug entry of its own here; relays are added to the debug list later, only in debug
            // mode.
            Dictionary<string, string> IO = new Dictionary<string, string>(); // 出力として使われるスイッチを格納するディクショナリ
            List<(string, VarType)> DebugTemp = new List<(string, VarType)>();   //var変数
            List<(string, string)> localVariable = new List<(string, string)>(); // loop関数内に表示したい変数を入れておくテンプレート

            List<string> SelectedPort = new List<string>();
            // 変数定義ここまで
            try
            {
                // 部品表を見て仕分けする ////////////////////////
                NetListGenerator ngen = new NetListGenerator(cm.Com);
                // Positions of the output cells. outputComponents is keyed by the name of the
                // component at each position, and a multimap is used because one name can sit in
                // several cells.
                List<RowColumn> rowcolList = ngen.GetOutputComponent(); //出力となるindex番号を返す
                MultiMap<string, RowColumn> outputComponents = new MultiMap<string, RowColumn>(); //index番号から配置データで構成されたハッシュテーブル
                for (int i = 0; i < rowcolList.Count; i++)
                {
                    outputComponents.Add(cm.Com[rowcolList[i].row][rowcolList[i].column].name, rowcolList[i]);
                }
                //全部のスイッチを調べて、出力の各名称(outputComponents)がスイッチ内に検知されていた場合
                //その部分のIOをrelayにする
                foreach (List<Component> list in cm.Com)
                {
                    foreach (Component c in list)
                    {
                        if (c.type == Components.aSwitch || c.type == Components.bSwitch)
                        {
                            //出力用リストの中にスイッチが含まれているか
                            if (outputComponents.ContainsKey(c.name) && !IO.ContainsKey(c.name))
                            {
                                IO.Add(c.name, "Relay");
                            }
                        }
                    }
                }
                // Second pass over every cell; wires, END, netlist, ORWire and empty cells produce
                // no code.
                foreach (List<Component> list in cm.Com)
                {
                    foreach (Component c in list)
                    {
                        //ワイヤや空白は無視してコードを生成
                        if (c.type != Components.wire && c.type != Components.END
                            && c.type != Components.netlist && c.type != Components.None
                            && c.type != Components.ORWire)
                        {
                            // 本体に使われる色々なコンポーネントズを創発する
                            if (c.type == Components.aSwitch || c.type == Components.bSwitch)
                            {
                                //入力系の場合の処理
                                if (!outputComponents.ContainsKey(c.name))
                                {
                                    // Only In-direction switches are read from a pin and reported
                                    // in SelectedPort. Other switches only get a debug entry.
                                    // A name placed in several cells is read and declared once.
                                    if (c.portDirection == PortDirection.IN && !SelectedPort.Contains(c.name))
                                    {
                                        //入力スイッチ(ボタン)をとる場合
                                        localVariable.Add((c.name, "digitalRead(\"" + c.name + "\")"));
                                        SelectedPort.Add(c.name);
                                        AddDebugVar(c.name, VarType.IO, DebugTemp);
                                    }
                                    else
                                    {
                                        AddDebugVar(c.name, VarType.IO, DebugTemp);
                                    }

                                }
                            }
                            if (c.type == Components.Output)
                            {
                                // Every Output cell appends its own declaration, so the output's
                                // value becomes a global the synthesized statements can assign.
                                sb_global.AppendFormat("static bool {0} = {1};\r\n", c.name, "false");
                                if (!IO.ContainsKey(c.name))
                                {
                                    AddDebugVar(c.name, VarType.IO, DebugTemp);
                                }
                            }

                            if (c.type == Components.timer)
                            {
                                // The plain name is the timer's coil input; its count and done
                                // flag are declared in the timer block below.
                                sb_global.AppendFormat("static bool {0} = {1};\r\n", c.name, "false");
                                IsTimerExist = true;
                                timer.Add(c);
                            }

                            if (c.type == Components.counter)
                            {
                                // The plain name is the counter's coil input; its count, done flag
                                // and previous input are declared in the counter block below.
                                sb_global.AppendFormat("static bool {0} = {1};\r\n", c.name, "false");
                                IsCounterExist = true;
                                counter.Add(c);
                            }

                            if (c.type == Components.reset)
                            {
                                IsResetSWExist = true;
                                resetSW.Add(c);

                            }
                        }
                    }
                }

                if (IsResetSWExist == true)
                {
                    // ResetSW clears the done flag and count of the element whose name is stored
                    // in the reset's Time field. For Time "C1" the generated line is if(R){ __C1 =
                    // false; _C1 = 0;}, with R the reset's name.
                    sb_method.Append("\n static void ResetSW(){ \n");
                    for (int i = 0; i < resetSW.Count; i++)
                    {
                        sb_global.AppendFormat("static bool {0} = false;\r\n", resetSW[i].name);
                        sb_method.AppendFormat("\n if({0}){{ _{1} = false;\n {1} = 0;\n}} \n",
                            resetSW[i].name, "_" + resetSW[i].Time);
                    }
                    sb_method.Append("\n} \n");
                    sb_send_counter.AppendLine("ResetSW();");
                }

                //カウンタとタイマ状態の作成
                if (IsCounterExist == true)   //カウンターの生成
                {
                    // For each counter the generated DoCount code adds one to _name on a rising
                    // edge of name, meaning name is true while old_name is false, and sets __name
                    // once _name equals Time. With Time 3, the third rising edge sets __name.
                    System.Text.StringBuilder sb_method_temp = new System.Text.StringBuilder();
                    // 判定式
                    System.Text.StringBuilder oldValue_Initialize = new System.Text.StringBuilder();

                    //グローバル変数の定義
                    for (int i = 0; i < counter.Count; i++)
                    {
                        sb_global.AppendFormat("static bool __{0} = false;\r\n", counter[i].name);
                        sb_global.AppendFormat("static int _{0} = 0;\r\n", counter[i].name);
                        sb_global.AppendFormat("static bool old_{0} = false;\r\n", counter[i].name);
                        sb_method_temp.AppendFormat(
                                                "if ({0}  &&  old_{0} == false) {{ \r\n _{0}++;  old_{0} = true;\r\n}}\r\n " +
                                                "if(_{0} == {1}){{\r\n __{0} = true; \r\n}}\r\n\r\n", counter[i].name, counter[i].Time);
                        // These copies run after DoCount() in the loop body, so old_name holds
                        // this scan's input and the next scan can detect the next false-to-true
                        // change.
                        oldValue_Initialize.AppendFormat("old_{0} = {0}; \r\n", counter[i].name);

                        //エラーチェック
                        if (CheckTimer(counter[i].Time) == false)
                        {
                            is_err = true;
                            err_message = err_message +
                                "コンパイルエラー:: " + counter[i].name + "のカウンターのカウント数が正しくありません。数字のみを設定してください。\r\n\r\n";
                        }
                    }
                    //csv記載用メソッド生成
                    sb_method.Append("\n static void DoCount(){ \n");
                    sb_method.AppendFormat("\n {0}", sb_method_temp.ToString());

                    sb_method.Append("\n} \n");
                    sb_send_counter.AppendLine("DoCount();");
                    //Oldに値を保存しておく
                    sb_send_counter.AppendLine(oldValue_Initialize.ToString());
                }


                if (IsTimerExist == true)       //タイマーの生成
                {
                    System.Text.StringBuilder sb_method_temp2 = new System.Text.StringBuilder();
                    System.Text.StringBuilder timer_int_temp = new System.Text.StringBuilder();
                    for (int i = 0; i < timer.Count; i++)
                    {

                        sb_global.AppendFormat(
                            "		static bool __{0} = false;\r\n", timer[i].name);
                        sb_global.AppendFormat(
                            "		static int _{0} = 0;\r\n", timer[i].name);
                        // Each call of timer_int adds one to _name while name is true and sets
                        // __name when the count equals Time; when name is false both are cleared.
                        // With Time 5, __name becomes true on the fifth consecutive call with the
                        // input on.
                        timer_int_temp.AppendFormat(
                                                "		if ({0}) {{ \r\n _{0}++; \r\n}}" +
                                                "else{{\r\n _{0} = 0;__{0} = false; \r\n}}\r\n " +
                                                "if(_{0} == {1}){{\r\n __{0} = true; \r\n}}\r\n\r\n", timer[i].name, timer[i].Time);
                        if (CheckTimer(timer[i].Time) == false)
                        {
                            is_err = true;
                            err_message = err_message +
                                "コンパイルエラー:: " + timer[i].name + "のタイマーカウント数が正しくありません。数字のみを設定してください。\r\n\r\n";
                        }

                    }
                    // sb_method_temp2 receives nothing in this block, so the method body is the
                    // per-timer blocks.
                    sb_method.AppendFormat("		private static void timer_int()\r\n" +
                        "{{\r\n {0} \r\n  \r\n {1} \r\n }}\r\n", sb_method_temp2.ToString(), timer_int_temp.ToString());
                }

                //変数の重複定義を解消する機構
                System.Text.StringBuilder sbtemp = new System.Text.StringBuilder();
                // Every repeat of a switch name after its first cell is renamed to name__n, with n
                // shared across all names, and variable_preview maps the new name back. Three
                // cells named X become X, X__0 and X__1 if no other name repeated before them.
                int i_temp = 0;
                Dictionary<string, string> locate = new Dictionary<string, string>();
                Dictionary<string, string> variable_preview = new Dictionary<string, string>();
                for (int i = 0; i < cm.Com.Count; i++)
                {
                    for (int j = 0; j < cm.Com[i].Count; j++)
                    {
                        if (cm.Com[i][j].type == Components.aSwitch || cm.Com[i][j].type == Components.bSwitch)
                        {
                            if (locate.ContainsKey(cm.Com[i][j].name))
                            {
                                string orig = cm.Com[i][j].name;
                                cm.Com[i][j].name = cm.Com[i][j].name + "__" + i_temp++;
                                variable_preview.Add(cm.Com[i][j].name, orig);
                            }
                            else
                            {
                                locate.Add(cm.Com[i][j].name, cm.Com[i][j].name);
                            }
                        }
                    }
                }

                // Timers come before counters in the list handed to synthesis.
                List<Component> Temp_CounterTimer = new List<Component>();
                Temp_CounterTimer.AddRange(timer);
                Temp_CounterTimer.AddRange(counter);

                // Each output position yields one statement, terminated by a semicolon on its own
                // line of the loop body; synthesis may also set is_err.
                for (int i = 0; i < rowcolList.Count; i++)
                {
                    sb_loop.AppendFormat("{0};", ngen.Sythesis_Output(rowcolList[i], cm.Or, Temp_CounterTimer, ref is_err, variable_preview));
                    sb_loop.AppendLine();

                }
                if (is_err == true)
                {
                    //エラーキャッチ機構              
                    err_message += String.Format("{0}\r\n\r\n", ngen.Sythesis_Output(rowcolList[0], cm.Or, Temp_CounterTimer, ref is_err, variable_preview));
                }


                //重複解消
                for (int i = 0; i < cm.Com.Count; i++)
                {
                    for (int j = 0; j < cm.Com[i].Count; j++)
                    {
                        if (cm.Com[i][j].type == Components.aSwitch || cm.Com[i][j].type == Components.bSwitch)
                        {
                            if (variable_preview.ContainsKey(cm.Com[i][j].name))
                            {
                                cm.Com[i][j].name = variable_preview[cm.Com[i][j].name];
                            }
                        }
                    }
                }






                // ここから変換はじまり /////////////////////////
                if (is_err == true)
                {
                    // err is written only on failure; on success the caller's value is left as it
                    // was. The second item is null whenever an error message is returned.
                    err = is_err;
                    return (err_message, null);
                }


                // Timers, counters, reset switches and relays join the debug list only here, after
                // the input and output switches added during the grid pass.
                if (DebugMode == true)
                {
                    for (int i = 0; i < timer.Count; i++)
                    {
                        AddDebugVar(timer[i].name, VarType.TimerCount, DebugTemp);
                    }
                    for (int i = 0; i < counter.Count; i++)
                    {
                        AddDebugVar(counter[i].name, VarType.CounterCount, DebugTemp);
                    }
                    for (int i = 0; i < resetSW.Count; i++)
                    {
                        AddDebugVar(resetSW[i].name, VarType.IO, DebugTemp);
                    }
                    foreach (KeyValuePair<string, string> pair in IO)
                    {
                        AddDebugVar(pair.Key, VarType.IO, DebugTemp);
                    }
                    sb_method.AppendFormat("\r\n\t\tprivate static void debug_print(){{\r\n{0}\r\n}}", DebugPrintVar(DebugTemp));
                }
                // 変数達
                sb_global.Insert(0, "\r\n");
                sb_loop.Insert(0, "\r\n");
                // Each read and declaration is inserted at position 0, so the order comes out
                // reversed: for inputs A then B the loop body begins with B's read and then A's.
                // The blank lines inserted before and after frame this block.
                foreach ((string, string) item in localVariable)
                {
                    sb_loop.Insert(0, item.Item1 + " = " + item.Item2 + ";\r\n");
                    sb_global.Insert(0, @"		static bool " + item.Item1 + " = false;\r\n");
                }
                sb_global.Insert(0, "\r\n");
                sb_loop.Insert(0, "\r\n");
                // debug_print() exists only in debug mode.
                if (DebugMode == true)
                {
                    sb_loop.AppendLine("debug_print();");
                }

                // These are 1-based line numbers in the template resource. Generated text is
                // written just before the template line with that number, which is still copied,
                // so they must match the resource text.
                int GlbalDef = 24;
                int SetupDef = 28;
                int LoopDef = 47;
                int ISR = 104;
                int MethodDef = 106;

                //ファイル書き出し
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // If the resource name is not found, GetManifestResourceStream returns null and
                // the StreamReader constructor throws, which the catch below turns into an error
                // result.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Seqduino.Resources.SimulatorClient.txt"))
                using (StreamReader sr = new StreamReader(stream))
                {
                    int current_line = 1;
                    while (sr.Peek() >= 0)
                    {
                        if (current_line == GlbalDef)
                        {
                            // The setup and loop definitions are written at the global position
                            // too; loop runs the input reads, the synthesized statements and then
                            // ResetSW, DoCount and the old_ updates, in that order.
                            sb.AppendLine(sb_global.ToString() + sb_global_local.ToString());
                            sb.AppendLine(
                                "		private static void setup(){\r\n" + sb_setup.ToString() + "}\r\n" +
                                " private static void loop(){\r\n" + sb_loop.ToString() + sb_send_counter.ToString() +
                                "\r\n}");
                            sb.AppendLine(sr.ReadLine());
                            current_line++;
                        }
                        else if (current_line == SetupDef)
                        {
                            sb.AppendLine("			setup();");
                            sb.AppendLine(sr.ReadLine());
                            current_line++;
                        }
                        else if (current_line == LoopDef)
                        {
                            sb.AppendLine("			loop();");
                            sb.AppendLine(sr.ReadLine());
                            current_line++;
                        }
                        else if (current_line == ISR)
                        {
                            // The flag still holds what this call's grid pass found, so timer_int
                            // and an extra loop call are inserted only when timers exist.
                            if (IsTimerExist == true)
                            {
                                sb.AppendLine("			timer_int();loop();");
                            }

                            sb.AppendLine(sr.ReadLine());
                            current_line++;
                        }
                        else if (current_line == MethodDef)
                        {
                            sb.AppendLine(sb_method.ToString());
                            sb.AppendLine(sr.ReadLine());
                            current_line++;
                        }
                        else
                        {
                            sb.AppendLine(sr.ReadLine());
                            current_line++;
                        }

                    }
                }


                // SelectedPort lists, in grid order and once each, the In-direction switches that
                // the generated code reads with digitalRead.
                return (sb.ToString(), SelectedPort);


            }
            catch (Exception e)
            {
                // Any exception ends generation: err is set and the exception message takes the
                // place of the code.
                err = true;
                return (e.Message, null);
            }

        }

        /// <summary>
        /// Scans the list for the first component with this name; an empty list gives false.
        /// </summary>
        private static bool IsTimerList(List<Component> timer, String name)
        {
            for (int i = 0; i < timer.Count; i++)
            {
                if (timer[i].name == name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts only a non-empty string in which every character is an ASCII digit. There is no
        /// range check, so a value too large for int still passes.
        /// </summary>
        private static bool CheckTimer(String cnt)
        {
            if (cnt.Length == 0)
            {
                return false;
            }
            // Counts the digit characters; the total equals the length only when every character
            // is a digit. For "12a" two of three match, so the result is false.
            int result = Regex.Matches(cnt, @"[0-9]").Count;
            if (result == cnt.Length) return true;
            return false;

        }

    }
}
