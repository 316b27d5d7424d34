/*
 * Reads a ladder grid as a circuit and turns it into boolean expressions and wiring checks. Every
 * cell gets a left and a right terminal id, with neighbours in a row sharing one id. A union-find
 * merges the ids joined by OR links and by wire cells into nets. GetShortComponents and
 * GetFloatComponents use the nets to report bypassed and unconnected parts. Sythesis_Output walks
 * the nets leftward from an output and builds nested name-to-expression entries that collapse into
 * one C statement. The other Sythesis variants work from grid positions and OR links instead.
 * Every pass negates b-contacts by whole-word regex replacement.
 */
namespace Seqduino.Core
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Text;
    using System.Text.RegularExpressions;

    internal class NetListGenerator
    {
        /*
         *  *-----------下準備-----------*
         */
        // パターン回路の解釈結果を保持する
        List<List<Component>> cl;
        /// <summary>
        /// Filled by GetShortComponents: the terminals with blank cells dropped but wire cells
        /// still present.
        /// </summary>
        public List<ComponentTerminal> CT_Include_Wire;
        /// <summary>
        /// Positions in CT_Include_Wire of the wire cells.
        /// </summary>
        public List<int> wire_index;
        /// <summary>
        /// Maps a wire's net id, taken once all the unions are done, to the cells of the wires on
        /// that net.
        /// </summary>
        public MultiMap<int, RowColumn> nodeNameToWire;
        /// <summary>
        /// Maps an OR link's net id, taken once all the unions are done, to that link's index in
        /// the or list.
        /// </summary>
        public MultiMap<int, int> nodeNameToOrWire;
        /// <summary>
        /// Maps a cell's position to its index in CT_Include_Wire.
        /// </summary>
        public Dictionary<RowColumn, int> RowColumnToCT_Include_Wire;
        /*
         *  *-----------OR判定-----------*
         */
        // コンストラクタ
        public NetListGenerator(List<List<Component>> c)
        {
            // The grid is indexed [row][column] and kept by reference, so renames the caller makes
            // in the grid afterwards are seen here. The code takes row 0's width as the width of
            // every row.
            cl = c;
        }
        // 01_nand0_or1_routes/ニ論演算.txt 用
        public string Sythesis(RowColumn output, List<ORList_Index> or)
        {
            // Builds an expression by walking left from the cell just left of output. Each visited
            // cell becomes name && left neighbour, with || partner appended when FindOr_RU finds
            // an OR link to a lower row. The first entry is the base string, and each later entry
            // replaces its name with its parenthesised expression. After that, b-contacts are
            // negated and wires become 1.
            StringBuilder sb = new StringBuilder();

            List<RowColumn> stack = new List<RowColumn>(); // 処理を積む
            List<ReplaceList> rep = new List<ReplaceList>(); // 置換リストを積む

            stack.Add(GetBeforeAfterIndex(output, Side.left));

            do
            {
                RowColumn _self = stack[0];

                RowColumn _Or = FindOr_RU(_self, or);
                if (_Or == null)
                {
                    // OR接続ではないとき
                    rep.Add(GetExpression(_self));
                }
                else
                {
                    // OR接続のとき
                    rep.Add(GetExpression(_self, _Or));
                }

                stack.RemoveAt(0);
                // At column 0 the left neighbour has column -1, so the walk along this row stops
                // there.
                if (GetBeforeAfterIndex(_self, Side.left).column >= 0)
                    stack.Insert(0, GetBeforeAfterIndex(_self, Side.left));
                
                // The OR partner goes to the back of the stack while the left neighbour goes to
                // the front, so the current row is finished before the branch row is walked.
                if(_Or != null) // Nullはだめっぽい
                    stack.Add(_Or);
            } while (stack.Count != 0);

            sb.Append(rep[0].to);

            for (int i = 1; i < rep.Count; i++)
            {
                // Each substitution is a whole-word replace, so X1 does not match inside X10.
                sb = Replace(sb, rep[i].target, "(" + rep[i].to + ")");
            }


            sb = GetbSwitchReplaceList(sb);
            sb = GetWireReplaceList(sb);
            return sb.ToString();
        }
        /// <summary>
        /// Reports each non-wire component whose left and right terminals land on the same net once
        /// wires and OR links are merged. The report is one line per component, giving its row and
        /// column counted from 1. As a side effect it fills the CT_Include_Wire, wire_index and
        /// nodeNameTo* tables used by other callers.
        /// </summary>
        public string GetShortComponents(List<ORList_Index> or)
        {
            StringBuilder ss = new StringBuilder();
            // uf is created inside AssignNodeNameToComponents and handed back through the ref
            // parameter.
            UnionFind uf = null;
            MultiMap<string, Component> n_c = new MultiMap<string, Component>();

            // 部品間に直線的な繋がりを定義する
            List<ComponentTerminal> ct = this.AssignNodeNameToComponents(ref uf, ref n_c);

            // OR関係を定義した繋がりをUnion-Find木に保存する
            for (int i = 0; i < or.Count; i++)
            {
                // For an OR link, the right terminal of its from cell is joined with the right
                // terminal of its to cell, making a vertical branch between two rows. The link is
                // met once from each end, and both joins use the same pair. The fallback uses the
                // left terminal of the cell to the right of to, which is the same id under this
                // numbering. nodeindex keeps the root at join time.
                int a = -1;
                int b = -1;

                // component terminalの要素分ループ
                for (int j = 0; j < ct.Count; j++)
                {
                    // 差分比較から、or関係か判定
                    if (ct[j].rc == or[i].from)
                    {
                        a = ct[j].right;
                        b = this.FindRowColumnInComponentTerminal(ct, or[i].to);

                        if (b != -1)
                        {
                            uf.union(a, b);
                            or[i].nodeindex = uf.find(a);
                        }
                        else
                        {
                            b = this.FindRowColumnInComponentTerminal(ct, GetBeforeAfterIndex(or[i].to, Side.right), false);
                            uf.union(a, b);
                            or[i].nodeindex = uf.find(a);
                        }
                    }
                    if (ct[j].rc == or[i].to)
                    {
                        a = ct[j].right;
                        b = this.FindRowColumnInComponentTerminal(ct, or[i].from);

                        if (b != -1)
                        {
                            uf.union(a, b);
                            or[i].nodeindex = uf.find(a);
                        }
                        else
                        {
                            b = this.FindRowColumnInComponentTerminal(ct, GetBeforeAfterIndex(or[i].to, Side.right), false);
                            uf.union(a, b);
                            or[i].nodeindex = uf.find(a);
                        }
                    }
                }
            }

            // Union-Find木から、部品の左右端子に割り当てる結線をnodenameで判定して割り当てる
            for (int i = 0; i < ct.Count; i++)
            {
                // Terminal ids are replaced by their roots, so equal numbers now mean the same
                // net.
                ct[i].left = uf.find(ct[i].left);
                ct[i].right = uf.find(ct[i].right);
            }

            // 空白領域の判定
            List<int> rm_list_component_none = new List<int>();
            // Blank cells hold no part, so their terminals are dropped. Removing by descending
            // index keeps the stored indices of the remaining entries valid.
            for (int i = 0; i < ct.Count; i++)
            {
                if (this.cl[ct[i].rc.row][ct[i].rc.column].type == Components.None)
                {
                    rm_list_component_none.Add(i);
                }
            }

            // 逆順で削除リストの要素を削除する
            for (int i = rm_list_component_none.Count - 1; i >= 0; i--)
            {
                ct.RemoveAt(rm_list_component_none[i]);
            }

            this.wire_index = new List<int>();
            //WireのLeft-Right関係を保存する
            List<int> rm_list_component_wire = new List<int>();

            // A wire conducts, so its two terminals are merged into one net. Its index is recorded
            // in wire_index before the wires are taken out.
            for (int i = 0; i < ct.Count; i++)
            {
                // ワイヤー蔵の判定
                if (this.IsComponent(ct[i].name, Components.wire, n_c))
                {
                    uf.union(ct[i].left, ct[i].right);
                    ct[i].left = uf.find(ct[i].left);
                    ct[i].right = uf.find(ct[i].right);
                    this.wire_index.Add(i);
                    rm_list_component_wire.Add(i);
                }
            }

            System.Console.WriteLine("NETLIST in short");
            this.DBG_NET(ct);
            this.DBG_ORNET(or);

            // The copy holds the same ComponentTerminal objects as ct, so the re-find below also
            // updates the non-wire entries seen through CT_Include_Wire.
            this.CT_Include_Wire = new List<ComponentTerminal>(ct);
            this.nodeNameToWire = new MultiMap<int, RowColumn>();
            for (int i = 0; i < this.wire_index.Count; i++)
            {
                // Keyed by the wire's net root, so all wires on one net gather under one key.
                this.nodeNameToWire.Add(uf.find(ct[this.wire_index[i]].left), ct[this.wire_index[i]].rc);
            }

            this.nodeNameToOrWire = new MultiMap<int, int>();
            for (int i = 0; i < or.Count; i++)
            {
                // nodeindex was the root when the link was joined; find maps it to the root after
                // the wire merges.
                this.nodeNameToOrWire.Add(uf.find(or[i].nodeindex), i);
            }

            this.RowColumnToCT_Include_Wire = new Dictionary<RowColumn, int>();
            for (int i = 0; i < ct.Count; i++)
            {
                // Each grid cell appears once in ct, so no position is added twice.
                this.RowColumnToCT_Include_Wire.Add(ct[i].rc, i);
            }

            // 逆順で削除リストの要素を削除する
            for (int i = rm_list_component_wire.Count - 1; i >= 0; i--)
            {
                ct.RemoveAt(rm_list_component_wire[i]);
            }

            // 削除された後のComponentTerminalから、結線をnodenameで判定して割り当てる
            for (int i = 0; i < ct.Count; i++)
            {
                ct[i].left = uf.find(ct[i].left);
                ct[i].right = uf.find(ct[i].right);
            }

            // ショート判定
            for (int i = 0; i < ct.Count; i++)
            {
                // A part whose two terminals end on the same net is bypassed. For example, an OR
                // link from (0,0) to (0,1) joins the right of (0,0), which is the left of (0,1),
                // with the right of (0,1), so the part at (0,1) is reported at (1, 2).
                if (ct[i].left == ct[i].right)
                {
                    ss.AppendFormat("({0}, {1})のコンポーネント{2}はショートしています。",
                            ct[i].rc.row + 1,
                            ct[i].rc.column + 1,
                            ct[i].name);
                    ss.AppendLine();
                }
            }

            return ss.ToString();
        }

        /// <summary>
        /// Prints each OR link's two ends and its stored net id to the console.
        /// </summary>
        private void DBG_ORNET(List<ORList_Index> oRList)
        {
            StringBuilder debugger = new StringBuilder();

            for (int i = 0; i < oRList.Count; i++)
            {
                    debugger.AppendFormat("({0}, {1})\t ({2}, {3})\t {4}\n", 
                        oRList[i].from.row, oRList[i].from.column,
                        oRList[i].to.row, oRList[i].to.column, 
                        oRList[i].nodeindex);
            }
            System.Console.WriteLine(debugger.ToString());
        }

        /// <summary>
        /// Returns the terminal list, with wires kept, that GetShortComponents stores.
        /// </summary>
        public List<ComponentTerminal> GetSimplifiedComponentList()
        {
            return this.CT_Include_Wire;
        }

        // returns list if error was raised
        public string GetFloatComponents(List<ORList_Index> or)
        {
            // Builds the same nets as GetShortComponents, then reports each terminal that is alone
            // on its net, one line per case, with row and column counted from 1. An empty string
            // means nothing was found.
            StringBuilder rn = new StringBuilder();
            UnionFind uf = null;
            MultiMap<string, Component> n_c = new MultiMap<string, Component>();

            // 部品間に直線的な繋がりを定義する
            List<ComponentTerminal> ct = this.AssignNodeNameToComponents(ref uf, ref n_c);

            // OR関係を定義した繋がりをUnion-Find木に保存する
            for (int i = 0; i < or.Count; i++)
            {
                int a = -1;
                int b = -1;

                // component terminalの要素分ループ
                for (int j = 0; j < ct.Count; j++)
                {
                    // 差分比較から、or関係か判定
                    if (ct[j].rc == or[i].from)
                    {
                        a = ct[j].right;
                        b = this.FindRowColumnInComponentTerminal(ct, or[i].to);

                        if (b != -1)
                        {
                            uf.union(a, b);
                        }
                        else
                        {
                            b = this.FindRowColumnInComponentTerminal(ct, GetBeforeAfterIndex(or[i].to, Side.right), false);
                            uf.union(a, b);
                        }
                    }
                    if (ct[j].rc == or[i].to)
                    {
                        a = ct[j].right;
                        b = this.FindRowColumnInComponentTerminal(ct, or[i].from);

                        if (b != -1)
                        {
                            uf.union(a, b);
                        }
                        else
                        {
                            b = this.FindRowColumnInComponentTerminal(ct, GetBeforeAfterIndex(or[i].to, Side.right), false);
                            uf.union(a, b);
                        }
                    }
                }
            }

            // Union-Find木から、部品の左右端子に割り当てる結線をnodenameで判定して割り当てる
            for (int i = 0; i < ct.Count; i++)
            {
                ct[i].left = uf.find(ct[i].left);
                ct[i].right = uf.find(ct[i].right);
            }

            // 空白領域の判定
            List<int> rm_list_component_none = new List<int>();
            for (int i = 0; i < ct.Count; i++)
            {
                if (this.cl[ct[i].rc.row][ct[i].rc.column].type == Components.None)
                {
                    rm_list_component_none.Add(i);
                }
            }

            // 逆順で削除リストの要素を削除する
            for (int i = rm_list_component_none.Count - 1; i >= 0; i--)
            {
                ct.RemoveAt(rm_list_component_none[i]);
            }


            //WireのLeft-Right関係を保存する
            List<int> rm_list_component_wire = new List<int>();

            for (int i = 0; i < ct.Count; i++)
            {
                // ワイヤー蔵の判定
                if (this.IsComponent(ct[i].name, Components.wire, n_c))
                {
                    // Wire terminals are merged here as in GetShortComponents, but no wire table
                    // is kept.
                    uf.union(ct[i].left, ct[i].right);
                    rm_list_component_wire.Add(i);
                }
            }

            // 逆順で削除リストの要素を削除する
            for (int i = rm_list_component_wire.Count - 1; i >= 0; i--)
            {
                ct.RemoveAt(rm_list_component_wire[i]);
            }

            // 削除された後のComponentTerminalから、結線をnodenameで判定して割り当てる
            for (int i = 0; i < ct.Count; i++)
            {
                ct[i].left = uf.find(ct[i].left);
                ct[i].right = uf.find(ct[i].right);
            }

            // 浮き判定

            MultiMap<int, ComponentTerminal> dic_cnt = new MultiMap<int, ComponentTerminal>();

            // ComponentTerminalのnodenameからリーチ可能なComponentTerminal(のリスト)を返す
            for (int i = 0; i < ct.Count; i++)
            {
                // Each net maps to the terminals on it, so a net holding a single entry has
                // nothing else attached to that terminal.
                dic_cnt.Add(ct[i].left, ct[i]);
                dic_cnt.Add(ct[i].right, ct[i]);
            }

            // The width comes from row 0, and the edge test below relies on every row having this
            // width.
            int boardWidth = this.cl[0].Count;

            // コンポーネントリストから参照カウントが1のもので、ボード端でないものが「浮いた」コンポーネントとなっている
            foreach (KeyValuePair<int, List<ComponentTerminal>> pair in dic_cnt)
            {
                // リストの参照カウントが2以上なら別コンポーネントとは接続されているので、参照カウントが1のものを異常と判断する
                List<ComponentTerminal> list = pair.Value;
                // A lone terminal is accepted only on the board edges: the left terminal of a
                // column-0 cell or the right terminal of a last-column cell. With a width of 5, a
                // lone right terminal passes at column 4, since (4 - 4) % 5 == 0. A lone right
                // terminal at column 2 gives -2 and is reported.
                if (list.Count == 1)
                {
                    if (list[0].rc.column % boardWidth == 0 && pair.Key == list[0].left)
                    {
                        // pass
                    }
                    else if ((list[0].rc.column - (boardWidth - 1)) % boardWidth == 0 && pair.Key == list[0].right)
                    {
                        // pass
                    }
                    else
                    {
                        // 出力を外してもピン同士での接続があるなら異常と判断する                        
                        rn.AppendFormat("({0}, {1})のコンポーネント{2}は接続されていない端子があります(浮いています)。",
                            list[0].rc.row + 1, list[0].rc.column + 1, list[0].name);
                        rn.AppendLine();
                    }
                }
            }

            return rn.ToString();
        }
        /*
         *  *-----------合成-----------*
         */
        // Main
        public string Sythesis_Output(RowColumn output, List<ORList_Index> or, List<Component> TimerCounter, ref bool err, Dictionary<string, string> rename)
        {
            // UnionFind木が連続である前提条件として定義できる
            // Left = Right
            // を　根(unionの実装依存)となるノード番号は、 c(left) = c(right) - 1とする
            // という条件を付加して、連続にならないように定義されている

            UnionFind uf = null;
            // Steps: number the terminals, merge OR links and wires, group terminals into nets,
            // walk leftward from the output collecting replace entries, inline those entries into
            // the first one, then negate b-contacts, map timer and counter contacts to their done
            // flags, and restore renamed contacts. The result has the form "name = expression".
            MultiMap<string, Component> n_c = new MultiMap<string, Component>();

            // 部品間に直線的な繋がりを定義する
            List<ComponentTerminal> ct = this.AssignNodeNameToComponents(ref uf, ref n_c);

            // OR関係を定義した繋がりをUnion-Find木に保存する
            for (int i = 0; i < or.Count; i++)
            {
                int a = -1;
                int b = -1;

                // component terminalの要素分ループ
                for (int j = 0; j < ct.Count; j++)
                {
                    // 差分比較から、or関係か判定
                    if (ct[j].rc == or[i].from)
                    {
                        a = ct[j].right;
                        b = this.FindRowColumnInComponentTerminal(ct, or[i].to);

                        if (b != -1)
                        {
                            uf.union(a, b);
                        }
                        else
                        {
                            b = this.FindRowColumnInComponentTerminal(ct, GetBeforeAfterIndex(or[i].to, Side.right), false);
                            uf.union(a, b);
                        }
                    }
                    if (ct[j].rc == or[i].to)
                    {
                        a = ct[j].right;
                        b = this.FindRowColumnInComponentTerminal(ct, or[i].from);

                        if (b != -1)
                        {
                            uf.union(a, b);
                        }
                        else
                        {
                            b = this.FindRowColumnInComponentTerminal(ct, GetBeforeAfterIndex(or[i].to, Side.right), false);
                            uf.union(a, b);
                        }
                    }
                }
            }

            // Union-Find木から、部品の左右端子に割り当てる結線をnodenameで判定して割り当てる
            for (int i = 0; i < ct.Count; i++)
            {
                ct[i].left = uf.find(ct[i].left);
                ct[i].right = uf.find(ct[i].right);
            }

            // 空白領域の判定
            List<int> rm_list_component_none = new List<int>();
            for (int i = 0; i < ct.Count; i++)
            {
                if (this.cl[ct[i].rc.row][ct[i].rc.column].type == Components.None)
                {
                    rm_list_component_none.Add(i);
                }
            }

            // 逆順で削除リストの要素を削除する
            for (int i = rm_list_component_none.Count - 1; i >= 0; i--)
            {
                ct.RemoveAt(rm_list_component_none[i]);
            }


            //WireのLeft-Right関係を保存する
            List<int> rm_list_component_wire = new List<int>();

            for (int i = 0; i < ct.Count; i++)
            {
                // ワイヤー蔵の判定
                if (this.IsComponent(ct[i].name, Components.wire, n_c))
                {
                    uf.union(ct[i].left, ct[i].right);
                    rm_list_component_wire.Add(i);
                }
            }

            // 逆順で削除リストの要素を削除する
            for (int i = rm_list_component_wire.Count - 1; i >= 0; i--)
            {
                ct.RemoveAt(rm_list_component_wire[i]);
            }

            // 削除された後のComponentTerminalから、結線をnodenameで判定して割り当てる
            for (int i = 0; i < ct.Count; i++)
            {
                ct[i].left = uf.find(ct[i].left);
                ct[i].right = uf.find(ct[i].right);
            }


            // Union-Find木のノードに割り当てるLeft/Right端子のnodenameを割り当てる

            List<NetListGenerator.Net> nets = new List<NetListGenerator.Net>();
            // c_ct_d finds a cell's terminals from its position as the walk takes positions off
            // the stack.
            Dictionary<RowColumn, ComponentTerminal> c_ct_d = new Dictionary<RowColumn, ComponentTerminal>();

            // ComponentTerminalのnodenameからリーチ可能なComponentTerminal(のリスト)を返す

            for (int i = 0; i < ct.Count; i++)
            {
                // Net.left collects cells whose left terminal is on the net, and Net.right those
                // whose right terminal is. For any cell, nets[its left net].right are therefore
                // the cells directly feeding it, across OR branches and wires.
                this.Add(nets, ct[i].left, ct[i].rc, Side.left);
                this.Add(nets, ct[i].right, ct[i].rc, Side.right);
                c_ct_d.Add(ct[i].rc, ct[i]);
            }

            // The output cell must be among the terminals; a blank or removed position gives -1
            // here.
            int output_index = this.GetOutputIndex(ct, output);

            List<ReplaceList> rep = new List<ReplaceList>();
            List<RowColumn> stack = new List<RowColumn>();
            List<int> used = new List<int>();
            // Seeds the walk: the output's entry maps its name to its feeders, and the feeders are
            // pushed. Each later GetReplaceList call replaces stack[0] with that cell's own
            // feeders, so the loop ends once every path has reached a cell with no feeders.
            rep.Add(this.GetReplaceList(ct[output_index], nets[FindNodeNameInList(nets, ct[output_index].left)].right, stack, true));
            while (true)
            {
                if (stack.Count == 0)
                    break;
                // Every position on the stack comes from a net's right side, so it is a key of
                // c_ct_d.
                ComponentTerminal i = c_ct_d[stack[0]];
                rep.Add(this.GetReplaceList(i, nets[FindNodeNameInList(nets, i.left)].right, stack));
            }

            this.DBG_REP(rep);

            // Entries are inlined from last to first, so each deeper expansion is already inside
            // its parent before the parent is inlined. For the row X1 - X2 - Y1, rep is (Y1, X2),
            // (X2, X2 && X1), (NONE, ""). Index 2 is skipped for its empty to, and index 1 turns
            // rep[0].to into (X2 && X1), giving Y1 = (X2 && X1).
            for (int i = rep.Count - 1; i >= 1; i--)
            {
                this.RepRepList(rep, rep[i], used, i);
            }

            // Only rep[0] is post-processed, because it now contains every other entry.
            rep[0].to = this.GetbSwitchReplaceList(rep[0].to);
            rep[0].to = this.GetTimerCounterSwitchReplaceList(rep[0].to, TimerCounter);
            // Renamed contacts such as A__0 get their original names back here, after the timer
            // step, which matches on the part before the first underscore.
            rep[0].to = this.GetComponentReplaceList(rep[0].to, rename);
            return rep[0].target + " = " + rep[0].to;
        }

        /// <summary>
        /// Prefixes every b-contact name in the grid with "!" as a whole word, so X1 does not match
        /// inside X10.
        /// </summary>
        private string GetbSwitchReplaceList(string target)
        {
            string sb = target;
            for (int i = 0; i < cl.Count; i++)
            {
                for (int j = 0; j < cl[i].Count; j++)
                {
                    if (cl[i][j].type == Components.bSwitch)
                    {
                            sb = this.Replace(sb, cl[i][j].name, "!" + cl[i][j].name);
                    }
                }
            }
            return sb;
        }

        /// <summary>
        /// Every contact whose name, up to the first underscore, is a timer or counter in Timer has
        /// its name replaced by __base, the done flag. A b-contact already prefixed with "!" keeps
        /// the prefix, so "!T1__0" becomes "!__T1".
        /// </summary>
        private string GetTimerCounterSwitchReplaceList(string target, List<Component> Timer)
        {
            string sb = target;
            for (int i = 0; i < cl.Count; i++)
            {
                for (int j = 0; j < cl[i].Count; j++)
                {
                    // A timer's or counter's contacts read its done flag.
                    if(cl[i][j].type == Components.aSwitch || cl[i][j].type == Components.bSwitch)
                    {
                        if (IsTimerList(Timer, cl[i][j].name))
                        {
                            string name = FindUntil(cl[i][j].name, "_");
                            sb = this.Replace(sb, cl[i][j].name, "__" + name);
                            sb = this.Replace(sb, "!" + cl[i][j].name, "__" + name);
                        }
                    }

                }
            }
            return sb;
        }

        /// <summary>
        /// Applies each key-to-value rename as a whole-word replace.
        /// </summary>
        private string GetComponentReplaceList(string target, Dictionary<string, string> dic)
        {
            foreach(KeyValuePair<string, string> pair in dic)
            {
                target = this.Replace(target, pair.Key, pair.Value);
            }
            return target;
        }

        /// <summary>
        /// True when the part of the name before the first underscore equals a listed component's
        /// name, so "T1__0" and "T1" both match a timer named T1.
        /// </summary>
        private static bool IsTimerList(List<Component> timer, string name)
        {
            for (int i = 0; i < timer.Count; i++)
            {
                string key = FindUntil(name, "_");
                if (timer[i].name == key)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// targetの先頭からuntilに反抗するまで探す
        /// false時は空文字を返す
        /// </summary>
        /// <param name="target"></param>
        /// <param name="until"></param>
        /// <returns></returns>
        private static string FindUntil(string target, string until = "_")
        {
            // Only until[0] is compared. Returns the characters before its first occurrence, or
            // the whole string when it does not occur, so "T1__0" gives "T1" and "X1" gives "X1".
            // An empty result comes only from a string that starts with that character.
            StringBuilder ret = new StringBuilder();
            for (int i = 0; i < target.Count(); i++)
            {
                if (target[i] == until[0])
                    return ret.ToString();
                ret.Append(target[i]);
            }
            return ret.ToString();
        }

        /// <summary>
        /// Whole-word replace using \b. target is inserted into the pattern without escaping, so it
        /// is read as regular-expression syntax.
        /// </summary>
        private string Replace(string sb, string target, string to)
        {
            Regex r = new Regex(@"\b" + target + @"\b");

            return r.Replace(sb, to);

        }

        /// <summary>
        /// Index of the terminal at the given position, or -1.
        /// </summary>
        public int GetOutputIndex(List<ComponentTerminal> target, RowColumn output)
        {
            for (int i = 0; i < target.Count; i++)
            {
                if (target[i].rc == output)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Makes one replace entry for target from its feeders in target_right and updates the walk
        /// stack. For the output (output_eq), the entry is name -&gt; feeders and the feeders are
        /// pushed. Otherwise target is stack[0], which is popped and replaced by its feeders, and
        /// the entry is name -&gt; name &amp;&amp; feeder, or name &amp;&amp; ( f1 || f2 ) for
        /// several feeders. With no feeders the cell is popped, and ("NONE", "") carries nothing to
        /// inline.
        /// </summary>
        public ReplaceList GetReplaceList(ComponentTerminal target, List<RowColumn> target_right, List<RowColumn> stack, bool output_eq = false)
        {

            if (target_right.Count == 0)
            {
                if (stack.Count != 0)
                    stack.RemoveAt(0);
                return new ReplaceList("NONE", "");
            }
            else if (target_right.Count == 1)
            {
                string component_name = this.cl[target_right[0].row][target_right[0].column].name;
                if (output_eq)
                {
                    stack.Insert(0, target_right[0]);
                    return new ReplaceList(target.name, component_name);
                }
                else
                {
                    stack.RemoveAt(0);
                    stack.Insert(0, target_right[0]);
                    return new ReplaceList(target.name, target.name + " && " + component_name);
                }
            }
            else
            {
                StringBuilder sb = new StringBuilder();
                if (output_eq)
                    sb.Append("( ");
                else
                {
                    sb.AppendFormat("{0} && ( ", target.name);
                    stack.RemoveAt(0);
                }

                // Feeders are inserted at the front one by one, so the last one listed is walked
                // first.
                for (int i = 0; i < target_right.Count; i++)
                {
                    stack.Insert(0, target_right[i]);
                    string component_name = this.cl[target_right[i].row][target_right[i].column].name;
                    sb.Append(component_name + " || ");
                }
                // Drops the trailing " || " before closing the group.
                sb.Remove(sb.Length - 4, 4);
                sb.Append(" )");
                return new ReplaceList(target.name, sb.ToString());
            }

        }

        /// <summary>
        /// Numbers terminals so that a cell's right id equals its right neighbour's left id, which
        /// links a row without any union. One extra id per row keeps rows apart: with width 3, row
        /// 0 gets (0,1) (1,2) (2,3) and row 1 starts at 4 with (4,5). The union-find is sized rows
        /// * width * 2, which covers the highest id, rows * (width + 1) - 1. n_c groups the cells
        /// by name.
        /// </summary>
        public List<ComponentTerminal> AssignNodeNameToComponents(ref UnionFind uf, ref MultiMap<string, Component> n_c)
        {
            uf = new UnionFind(this.cl.Count * this.cl[0].Count * 2);
            List<ComponentTerminal> ct = new List<ComponentTerminal>();
            int name = 0;
            for (int i = 0; i < this.cl.Count; i++)
            {
                for (int j = 0; j < this.cl[i].Count; j++)
                {
                    ct.Add(new ComponentTerminal(cl[i][j].name, name, name + 1, new RowColumn(i, j), this.cl[i][j].type));
                    n_c.Add(cl[i][j].name, cl[i][j]);
                    name++;
                }
                name++;
            }
            return ct;
        }

        /// <summary>
        /// Console dump of each terminal's name, net ids and position.
        /// </summary>
        private void DBG_NET(List<ComponentTerminal> target)
        {
            Console.WriteLine("ネットリスト NAME\t LEFT\t RIGHT\t (ROW\t, COLUMN)");
            StringBuilder debugger = new StringBuilder();
            for (int i = 0; i < target.Count; i++)
            {
                debugger.AppendFormat("{0}\t{1}\t{2}\t ({3},\t {4})\r\n",
                    target[i].name,
                    target[i].left, target[i].right,
                    target[i].rc.row, target[i].rc.column);
            }
            Console.WriteLine(debugger.ToString());
        }

        /// <summary>
        /// Console dump of each replace entry as target == to.
        /// </summary>
        private void DBG_REP(List<ReplaceList> target)
        {
            Console.WriteLine("置換リスト");
            StringBuilder debugger = new StringBuilder();
            for (int i = 0; i < target.Count; i++)
            {
                debugger.AppendFormat("{0} == {1}\t\r\n",
                    target[i].target, target[i].to);
            }
            Console.WriteLine(debugger.ToString());
        }

        /// <summary>
        /// Walks left from now until it reaches a cell that is an end of some OR link and returns
        /// that cell, or returns the column -1 position once the row's start is passed.
        /// </summary>
        public RowColumn FindNearestneighborORInRow(RowColumn now, List<ORList_Index> or)
        {
            if (now.column == -1)
            {
                return now;
            }
            for (int i = 0; i < or.Count; i++)
            {
                if (or[i].from == now)
                {
                    return now;
                }
                if (or[i].to == now)
                {
                    return now;
                }
            }
            return this.FindNearestneighborORInRow(this.GetBeforeAfterIndex(now, Side.left), or);
        }

        /// <summary>
        /// Index of the first entry whose target is the name of the cell at target, or -1.
        /// </summary>
        public int FindInReplaceList(RowColumn target, List<ReplaceList> rep)
        {
            string name = this.cl[target.row][target.column].name;
            for (int i = 0; i < rep.Count; i++)
            {
                if (name == rep[i].target)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Inlines target into every other entry: each whole-word occurrence of target.target in
        /// their to becomes (target.to). An entry with an empty target or an empty to changes
        /// nothing. used receives target_index.
        /// </summary>
        public void RepRepList(List<ReplaceList> rep, ReplaceList target, List<int> used, int target_index)
        {
            for (int i = 0; i < rep.Count; i++)
            {
                if (target_index == i)
                {
                    used.Add(target_index);
                    continue;
                }
                if (target.target == "")
                {
                    used.Add(target_index);
                    continue;
                }
                if (target.to == "")
                {
                    used.Add(target_index);
                    continue;
                }

                // "||" in a target name is escaped so it matches literally; other characters go
                // into the pattern unchanged.
                Regex r = new Regex(@"\b" + (target.target).Replace(@"||", @"\|\|") + @"\b");

                rep[i].to = r.Replace(rep[i].to, "(" + target.to + ")");
            }
            used.Add(target_index);
        }

        /// <summary>
        /// n_c groups cells by name, so a name counts as a wire if any cell bearing it is a wire.
        /// </summary>
        public bool IsComponent(string name, Components c, MultiMap<string, Component> n_c)
        {
            List<Component> l = n_c[name];
            for (int i = 0; i < l.Count; i++)
            {
                if (l[i].type == c)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns each net into an entry keyed by its left side. A net with no right side maps to an
        /// empty string, the output's net maps to its right side in parentheses, and any other net
        /// maps to "( left ) &amp;&amp; (right)". Each side's entries are joined with " || " in
        /// their string form.
        /// </summary>
        public List<ReplaceList> GetRep(List<NetListGenerator.Net> n, string output_name, MultiMap<string, Component> n_c)
        {
            List<ReplaceList> ret = new List<ReplaceList>();
            foreach (NetListGenerator.Net net in n)
            {
                StringBuilder left_sb = new StringBuilder();
                for (int i = 0; i < net.left.Count; i++)
                {
                    left_sb.Append(net.left[i] + " || ");
                }
                if (left_sb.Length != 0)
                    left_sb.Remove(left_sb.Length - 4, 4);

                StringBuilder right_sb = new StringBuilder();
                for (int i = 0; i < net.right.Count; i++)
                {
                    right_sb.Append(net.right[i] + " || ");
                }
                if (right_sb.Length != 0)
                    right_sb.Remove(right_sb.Length - 4, 4);

                if (right_sb.Length == 0)
                {
                    ret.Add(new ReplaceList(left_sb.ToString(), ""));
                    continue;
                }
                else if (left_sb.ToString() == output_name)
                {
                    ret.Add(new ReplaceList(left_sb.ToString(), "(" + right_sb.ToString() + ")"));
                    continue;
                }

                ret.Add(new ReplaceList(left_sb.ToString(), "( " + left_sb.ToString() + " )  && (" + right_sb.ToString() + ")"));
            }
            return ret;
        }

        /// <summary>
        /// Finds the net by id with a linear search and files the position under the given side,
        /// creating the net on first use.
        /// </summary>
        public void Add(List<NetListGenerator.Net> n, int net_name, RowColumn RowColumn, Side s)
        {
            for (int i = 0; i < n.Count; i++)
            {
                if (n[i].name == net_name)
                {
                    if (s == Side.left)
                        n[i].left.Add(RowColumn);
                    if (s == Side.right)
                        n[i].right.Add(RowColumn);
                    return;
                }
            }
            NetListGenerator.Net ins = new NetListGenerator.Net();
            ins.name = net_name;
            if (s == Side.left)
                ins.left.Add(RowColumn);
            if (s == Side.right)
                ins.right.Add(RowColumn);
            n.Add(ins);
        }

        /// <summary>
        /// Index of the net with that id, or -1.
        /// </summary>
        public int FindNodeNameInList(List<NetListGenerator.Net> n, int net_name)
        {
            for (int i = 0; i < n.Count; i++)
            {
                if (n[i].name == net_name)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Position lookup that returns the list index, or -1.
        /// </summary>
        public int FindRowColumnINDEXInComponentTerminal(List<ComponentTerminal> target, RowColumn r)
        {
            for (int i = 0; i < target.Count; i++)
            {
                if (target[i].rc == r)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same lookup, returning the right terminal id, or the left one when right is false; -1
        /// when the position is absent.
        /// </summary>
        public int FindRowColumnInComponentTerminal(List<ComponentTerminal> target, RowColumn r, bool right = true)
        {
            for (int i = 0; i < target.Count; i++)
            {
                if (target[i].rc == r)
                {
                    if (right)
                    {
                        return target[i].right;
                    }
                    else
                    {
                        return target[i].left;
                    }
                }
            }                
            return -1;
        }


        /// <summary>
        /// Same numbering as AssignNodeNameToComponents; n_c is filled through the reference passed
        /// in.
        /// </summary>
        public List<ComponentTerminal> NetListAssignner(ref UnionFind uf, MultiMap<string, Component> n_c)
        {
            uf = new UnionFind(this.cl.Count * this.cl[0].Count * 2);
            List<ComponentTerminal> ct = new List<ComponentTerminal>();
            int name = 0;
            for (int i = 0; i < this.cl.Count; i++)
            {
                for (int j = 0; j < this.cl[i].Count; j++)
                {
                    ct.Add(new ComponentTerminal(cl[i][j].name, name, name + 1, new RowColumn(i, j), this.cl[i][j].type));
                    n_c.Add(cl[i][j].name, cl[i][j]);
                    name++;
                }
                name++;
            }
            return ct;
        }

        /// <summary>
        /// Builds an expression from cell connectivity instead of nets. Every cell in a row joins
        /// one set, and each OR link merges the two rows it touches. Starting from the output, each
        /// pass takes the cells of the next column to the left that share a set with the cells
        /// found so far, records an expression for each, and moves one column left. The entries are
        /// then substituted into the output's line.
        /// </summary>
        public string Sythesis4(RowColumn output, List<ORList_Index> or)
        {
            Dictionary<RowColumn, int> rc2int = new Dictionary<RowColumn, int>();

            // 変換
            int counter = 0;
            for (int row = 0; row < cl.Count; row++)
            {
                for (int column = 0; column < cl[row].Count; column++)
                {
                    rc2int.Add(new RowColumn(row, column), counter++);

                }
            }

            // UnionFind生成
            UnionFind uf = new UnionFind(counter + 1); // 念の為+1
            for (int row = 0; row < cl.Count; row++)
            {
                for (int column = 0; column < cl[row].Count - 1; column++)
                {
                    // Whole rows become one set, so any two cells in a row count as connected
                    // whatever lies between them.
                    uf.union(rc2int[new RowColumn(row, column)], rc2int[new RowColumn(row, column + 1)]);
                }
            }

            // OR処理の実装
            for (int i = 0; i < or.Count; i++)
            {
                uf.union(rc2int[new RowColumn(or[i].from.row, or[i].from.column)], rc2int[new RowColumn(or[i].to.row, or[i].to.column)]);
                Console.WriteLine("{0}={1}", getName(or[i].from), getName(or[i].to));
            }

            // seachRelatedNode
            StringBuilder sb = new StringBuilder();
            List<RowColumn> stack = this.GetConnectionAddress(output, uf, rc2int);
            List<ReplaceList> rep = new List<ReplaceList>();

            sb.Append(cl[output.row][output.column].name + " = " + this.GetRepresentation(stack));
            for (int column = output.column - 1; column >= 0; column--)
            {
                List<RowColumn> tmp = new List<RowColumn>();

                for (int i = 0; i < stack.Count; i++)
                {
                    List<RowColumn> spare = this.GetConnectionAddress(stack[i], uf, rc2int);

                    // One feeder gives (name && feeder), several give their || group alone, and
                    // none adds nothing.
                    if (spare.Count == 1)
                    {
                        rep.Add(this.GetReplaceListExp(stack[i], spare[0]));
                    }
                    else if (spare.Count != 0)
                    {
                        rep.Add(this.GetReplaceListExp(stack[i], spare));
                    }

                    tmp.AddRange(spare);
                }
                stack.Clear();
                stack = tmp;
            }

            for (int i = 0; i < rep.Count; i++)
            {
                sb = this.Replace(sb, rep[i].target, "(" + rep[i].to + ")");
                Console.WriteLine();
                Console.WriteLine(rep[i].target + " ==" + rep[i].to);
                Console.WriteLine(sb.ToString());
                Console.WriteLine();

            }

            sb = this.GetbSwitchReplaceList(sb);
            sb = this.GetWireReplaceList(sb);
            return sb.ToString();
        }

        public ReplaceList GetReplaceListExp(RowColumn target, RowColumn rc)
        {
            return new ReplaceList(cl[target.row][target.column].name, string.Format("({0} && {1})", cl[target.row][target.column].name, cl[rc.row][rc.column].name));
        }
        public ReplaceList GetReplaceListExp(RowColumn target, List<RowColumn> rc)
        {
            return new ReplaceList(cl[target.row][target.column].name, string.Format("{0}", GetRepresentation(rc)));
        }

        public ReplaceList GetReplaceList(RowColumn target, List<RowColumn> rc)
        {
            return new ReplaceList(cl[target.row][target.column].name, GetRepresentation(rc));
        }

        /// <summary>
        /// Joins names as "( a || b )": the trailing "|| " is cut before the closing parenthesis is
        /// added. It expects at least one cell.
        /// </summary>
        public string GetRepresentation(List<RowColumn> rc)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("( ");
            for (int i = 0; i < rc.Count; i++)
                sb.AppendFormat("{0} || ", cl[rc[i].row][rc[i].column].name);
            sb.Remove(sb.Length - 3, 3);
            sb.Append(")");

            return sb.ToString();
        }

        /// <summary>
        /// Checks every row at the column left of from and returns the cells there that uf connects
        /// to from; at column 0 the list is empty.
        /// </summary>
        public List<RowColumn> GetConnectionAddress(RowColumn from, UnionFind uf, Dictionary<RowColumn, int> rc_i)
        {
            RowColumn before = GetBeforeAfterIndex(from, Side.left);
            if (before.row < 0 || before.column < 0)
                return new List<RowColumn>();
            List<RowColumn> ret = new List<RowColumn>();
            for (int row = 0; row < cl.Count; row++)
            {
                int column = before.column;
                if (uf.connected(rc_i[from], rc_i[new RowColumn(row, column)]))
                    ret.Add(new RowColumn(row, column));
            }
            return ret;
        }
      

        //最初につくるソースコード。汚い
        public string Sythesis3(RowColumn output, List<ORList_Index> or)
        {
            // Works like Sythesis, but takes all OR partners of a cell through FindOr_R and
            // records two entries for such a cell: the OR group first, then name && left
            // neighbour. When a cell has no left neighbour, the except list is cleared and the
            // partners just pushed are removed from the stack again.
            StringBuilder sb = new StringBuilder();

            List<RowColumn> stack = new List<RowColumn>(); // 処理を積む
            List<ReplaceList> rep = new List<ReplaceList>(); // 置換リストを積む
            List<int> exceptList = new List<int>();

            stack.Add(GetBeforeAfterIndex(output, Side.left));

            do
            {
                RowColumn _self = stack[0];

                List<RowColumn> _Or = FindOr_R(_self, or, exceptList);
                if (_Or.Count == 0)
                {
                    // OR接続ではないとき
                    rep.Add(GetExpression(_self));
                }
                else
                {
                    // OR接続のとき
                    rep.Add(GetExpression(_self, _Or));
                    rep.Add(GetExpression(_self));
                }

                stack.RemoveAt(0);
                if (_Or.Count != 0)
                    stack.InsertRange(0, _Or);

                if (GetBeforeAfterIndex(_self, Side.left).column > -1)
                    stack.Insert(0, GetBeforeAfterIndex(_self, Side.left));
                else
                {
                    exceptList.Clear();
                    stack.RemoveRange(0, _Or.Count);
                }
            } while (stack.Count != 0);

            sb.Append(rep[0].to);

            for (int i = 1; i < rep.Count; i++)
            {
                sb = Replace(sb, rep[i].target, "(" + rep[i].to + ")");
                Console.WriteLine(rep[i].target + " ==" + rep[i].to);
                Console.WriteLine(sb.ToString());
            }


            sb = GetbSwitchReplaceList(sb);
            sb = GetWireReplaceList(sb);
            return sb.ToString();
        }

        private string getName(RowColumn r)
        {
            return cl[r.row][r.column].name;
        }


        public string Sythesis2(RowColumn output, List<ORList_Index> or)
        {
            List<int> exceptList = new List<int>();
            List<List<RowColumn>> listedSyth = new List<List<RowColumn>>();

            // O(n^2) ぽよ
            for (int column = output.column - 1; column >= 1; column--)
            {
                for (int row = 0; row < cl.Count; row++)
                {
                    DebugPrint(new RowColumn(row, column));

                    // 右側の存在してない列は除外しなくていい(存在しないので(-1, 0)となる)
                    RowColumn before = GetBeforeAfterIndex(new RowColumn(row, column), Side.left);

                    // OR判定
                    List<RowColumn> orList = GetThisComponents_OR(new RowColumn(row, column), or, exceptList);

                    // branch check
                    if (orList.Count == 0)
                    {
                        // or component not exist
                        UpdateSyth(listedSyth, new RowColumn(row, column), before);
                    }
                    else
                    {
                        for (int i = 0; i < orList.Count; i++)
                        {
                            UpdateSyth(listedSyth, new RowColumn(row, column), orList[i]);
                        }
                    }
                }
            }

            RowColumn o = GetBeforeAfterIndex(output, Side.left);
            Console.WriteLine(cl[o.row][o.column].name);

            RowColumn or_c = GetBeforeAfterIndex(o, Side.left);
            Console.WriteLine(cl[or_c.row][or_c.column].name);
            return "";
        }

        private void DebugPrint(RowColumn c)
        {
            Console.WriteLine(cl[c.row][c.column].name);
        }

        /// <summary>
        /// 論理式ツリーを一番近いComponentに繋げる関数
        /// </summary>
        private void UpdateSyth(List<List<RowColumn>> rc, RowColumn itr, RowColumn content)
        {
            // Appends content to the group whose first element is itr, or starts a new group [itr,
            // content].
            bool b = false;

            for (int i = 0; i < rc.Count; i++)
            {
                if (rc[i][0] == itr)
                {
                    rc[i].Add(content);
                    return;
                }
            }

            if (!b)
            {
                List<RowColumn> instList = new List<RowColumn>();
                instList.Add(itr);
                instList.Add(content);

                rc.Add(instList);
            }
        }

        // 現在地にて繋がりがあるopを取得
        private List<RowColumn> GetThisComponents_OR(RowColumn c, List<ORList_Index> or, List<int> except_list)
        {
            // Returns the far ends of OR links that touch c and are not yet in except_list. Each
            // returned link's index is added to the list, so it comes back only once until the
            // list is cleared.
            List<RowColumn> ret = new List<RowColumn>();

            for (int i = 0; i < or.Count; i++)
            {
                if (InExceptList(i, except_list))
                    continue;

                if (c == or[i].from)
                {
                    ret.Add(or[i].to);

                    // except listに入れておく
                    except_list.Add(i);
                }

                if (c == or[i].to)
                {
                    ret.Add(or[i].from);

                    // except listに入れておく
                    except_list.Add(i);
                }
            }

            return ret;
        }

        /// <summary>
        /// Linear membership test on the except list.
        /// </summary>
        private bool InExceptList(int i, List<int> except_list)
        {
            foreach (int it in except_list)
            {
                if (it == i)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// StringBuilder form of Replace: the text is replaced as a string and a new builder is
        /// returned, leaving the one passed in unchanged.
        /// </summary>
        private StringBuilder Replace(StringBuilder sb, string target, string to)
        {
            Regex r = new Regex(@"\b" + target + @"\b");

            string str = sb.ToString();
            str = r.Replace(str, to);

            StringBuilder ret = new StringBuilder();
            ret.Append(str);
            return ret;
        }

        /// <summary>
        /// Wire names become 1, so a wire always conducts in the expression.
        /// </summary>
        private StringBuilder GetWireReplaceList(StringBuilder target)
        {
            StringBuilder sb = new StringBuilder(target.ToString());
            for (int i = 0; i < cl.Count; i++)
            {
                for (int j = 0; j < cl[i].Count; j++)
                {
                    if (cl[i][j].type == Components.wire)
                    {
                        sb = Replace(sb, cl[i][j].name, "1");
                    }
                }
            }
            return sb;
        }

        /// <summary>
        /// Builder form of the b-contact negation, used by the older Sythesis variants.
        /// </summary>
        private StringBuilder GetbSwitchReplaceList(StringBuilder target)
        {
            StringBuilder sb = new StringBuilder(target.ToString());
            for (int i = 0; i < cl.Count; i++)
            {
                for (int j = 0; j < cl[i].Count; j++)
                {
                    if (cl[i][j].type == Components.bSwitch)
                    {
                        sb = Replace(sb, cl[i][j].name, "!" + cl[i][j].name);
                    }
                }
            }
            return sb;
        }

        /// <summary>
        /// 出力座標の一つ前の論理式を用意する
        /// </summary>
        /// <param name="self"></param>
        /// <returns></returns>
        private ReplaceList GetExpression(RowColumn self)
        {
            // Gives name && left neighbour's name, or the name alone at column 0; the entry is
            // keyed by the cell's own name.
            string name = cl[self.row][self.column].name;

            RowColumn before = GetBeforeAfterIndex(self, Side.left);
            string next_name = before.column < 0 ? "" : cl[before.row][before.column].name;

            string exp;
            if (before.column < 0)
                exp = name;
            else
                exp = string.Format("{0} && {1}", name, next_name);

            return new ReplaceList(name, exp);
        }

        private ReplaceList GetExpression(RowColumn self, RowColumn Or)
        {
            ReplaceList ret = GetExpression(self);
            // A single partner is appended as name && left || partner; in C, && binds tighter, so
            // this reads as (name && left) || partner.
            ret.to = ret.to + " || " + cl[Or.row][Or.column].name;
            return ret;
        }

        private ReplaceList GetExpression(RowColumn self, List<RowColumn> Or)
        {
            // Builds (name || o1 || o2) from the cell and its partners; the Remove drops the final
            // " || ".
            ReplaceList ret = new ReplaceList();
            ret.target = cl[self.row][self.column].name;
            StringBuilder sb = new StringBuilder();
            sb.Append("(" + ret.target + " || ");

            foreach (RowColumn i in Or)
            {
                sb.Append(cl[i.row][i.column].name + " || ");
            }

            // 最後の3行を取り除く
            sb.Remove(sb.Length - 1 - 3, 4);
            sb.Append(")");
            ret.to = sb.ToString();

            return ret;
        }
        /// <summary>
        /// 最後に出力に近いOR端子を探す
        /// </summary>
        /// <param name="n"></param>
        /// <param name="or"></param>
        /// <returns></returns>
        private RowColumn FindOr_RU(RowColumn n, List<ORList_Index> or)
        {
            // Returns the far end of an OR link at n whose other end lies in a higher-numbered
            // row. When several links qualify, the last one in the list wins, and null means none.
            RowColumn ret = null;
            foreach (ORList_Index i in or)
            {
                if (i.from == n && i.to.row > n.row)
                {
                    ret = i.to;
                }
                if (i.to == n && i.from.row > n.row)
                {
                    ret = i.from;
                }
            }
            return ret;
        }

        /// <summary>
        /// Like GetThisComponents_OR: returns the far ends of unused links touching n and marks
        /// each link used in excepe_list as it is returned.
        /// </summary>
        private List<RowColumn> FindOr_R(RowColumn n, List<ORList_Index> or, List<int> excepe_list)
        {
            List<RowColumn> ret = new List<RowColumn>();
            for (int i = 0; i < or.Count; i++)
            {
                if (InExceptList(i, excepe_list))
                    continue;
                if (or[i].from == n)
                {
                    ret.Add(or[i].to);


                    // 被った時に困るかのでexcept listに入れておく
                    excepe_list.Add(i);
                }

                if (or[i].to == n)
                {
                    ret.Add(or[i].from);

                    // 被った時に困るかのでexcept listに入れておく
                    excepe_list.Add(i);
                }
            }

            return ret;
        }

        /// <summary>
        /// 出力
        /// </summary>
        /// <returns></returns>
        public List<RowColumn> GetOutputComponent()
        {
            // Cells that get a statement of their own: coils, timers, counters and reset switches,
            // in row-major order.
            List<RowColumn> ret = new List<RowColumn>();
            for (int row = 0; row < cl.Count; row++)
            {
                for (int column = 0; column < cl[row].Count; column++)
                {
                    if (cl[row][column].type == Components.Output ||
                        cl[row][column].type == Components.timer ||
                        cl[row][column].type == Components.counter ||
                        cl[row][column].type == Components.reset)
                    {
                        ret.Add(new RowColumn(row, column));
                    }
                }
            }
            return ret;
        }

        public Dictionary<string, RowColumn> GetOutputComponentName()
        {
            // Same search without reset switches, keyed by name; Dictionary.Add throws if two of
            // these cells share a name.
            Dictionary<string, RowColumn> ret = new Dictionary<string, RowColumn>();
            for (int row = 0; row < cl.Count; row++)
            {
                for (int column = 0; column < cl[row].Count; column++)
                {
                    if (cl[row][column].type == Components.Output ||
                        cl[row][column].type == Components.timer ||
                        cl[row][column].type == Components.counter)
                    {
                        ret.Add(cl[row][column].name, new RowColumn(row, column));
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 外部公開用の分かり易い関数
        /// </summary>
        /// <param name="c"></param>
        /// <param name="s"></param>
        /// <returns></returns>
        private RowColumn GetBeforeAfterIndex(RowColumn c, Side s)
        {
            // Neighbour in the same row; at column 0 the left neighbour has column -1, which
            // callers test before indexing.
            switch (s)
            {
                case Side.left:
                    return new RowColumn(c.row, c.column - 1);
                case Side.right:
                    return new RowColumn(c.row, c.column + 1);
                default:
                    return new RowColumn(-1, -1);

            }
        }

        /// <summary>
        /// Row and column form of the same neighbour step.
        /// </summary>
        private RowColumn GetBeforeAfterIndex(int row, int column, Side s)
        {
            switch (s)
            {
                case Side.left:
                    return new RowColumn(row, column - 1);
                case Side.right:
                    return new RowColumn(row, column + 1);
                default:
                    return new RowColumn(-1, -1);

            }
        }

        /*
         *  *-----------信号保存リスト-----------*
         */
        public class Net
        {
            /// <summary>
            /// Root id of the net.
            /// </summary>
            public int name;
            /// <summary>
            /// Cells whose left terminal is on the net; right holds those whose right terminal is.
            /// </summary>
            public List<RowColumn> left = new List<RowColumn>();
            public List<RowColumn> right = new List<RowColumn>();
        }
    }
}
