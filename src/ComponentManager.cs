/*
 * Holds a grid of components, kept as rows of cells, along with a list of OR links that each join
 * two cells on different rows. It also keeps an undo and redo history made of whole snapshots.
 * When one of the public edits succeeds (adding or deleting ORs, components, rows or columns), it
 * changes Com or Or, sets modified, and records a snapshot through AddHistory tagged with an
 * OperationList value. Inserting or removing rows and columns shifts OR endpoints through MoveOr
 * so they follow their cells. Undo and Redo move CurrentPos_History along History and restore that
 * snapshot. Edits report errors as a string, and an empty string means success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seqduino.Utility;
using System.Reflection;

namespace Seqduino
{
    /// <summary>
    /// Cell kinds. None marks an empty cell, and it is what NewComponentTrack, AddColumn and
    /// DeleteComponents fill cells with.
    /// </summary>
    public enum Components{ None,Input,InputPullUp,Output_High,Output_Low,wire,aSwitch,bSwitch,Output,timer,counter,reset,Relay,ORWire,END,netlist,Pointer,Delete }
    public enum PortDirection{ IN,OUT}
    /// <summary>
    /// Labels stored on each HistoryItem and shown by GetHistoryAsOperation. A label names the edit
    /// that produced the snapshot, not one to reverse.
    /// </summary>
    public enum OperationList { NewFile, AddRow, AddColumn, DeleteRow, DeleteColumn, AddOr, DeleteOr, AddComponent, DeleteComponent, OpenFile }

    /// <summary>
    /// ComponentManagerクラス保存用クラス
    /// 座標の情報等がついているため押下位置などはこのクラスで集約する
    /// </summary>
    [Serializable]
    public class HistoryItem
    {
        /// <summary>
        /// One undo step: the whole grid and OR list as they stood after the labeled operation, not
        /// a diff.
        /// </summary>
        public List<List<Component>> com = new List<List<Component>>();
        public List<ORList_Index> or = new List<ORList_Index>();
        public OperationList Operation;
    }
    /// <summary>
    /// ORリスト
    /// </summary>
    [Serializable()]
    [Obfuscation(Exclude = true, Feature = "-rename")]
    public class ORList_Index
    {
        /// <summary>
        /// 始点
        /// </summary>
        public RowColumn from { get; set; }
        /// <summary>
        /// 終点
        /// </summary>
        public RowColumn to { get;set; }

        /// <summary>
        /// The parameterless constructor sets this to -1. AddOr builds through that constructor and
        /// sets only from and to, so ORs added there keep -1.
        /// </summary>
        public int nodeindex { get; set; }

        public ORList_Index() {
            from = new RowColumn(0, 0);
            to = new RowColumn(0, 0);
            nodeindex = -1;
        }

        public ORList_Index(RowColumn _from,RowColumn _to,int _nodeindex) {
            from = _from;
            to = _to;
            nodeindex = _nodeindex;
        }
    }

    [Serializable()]
    [Obfuscation(Exclude = true, Feature = "-rename")]
    public class PositionXY
    {
        public int X { get; set; }
        public int Y { get; set; }
    }

    /// <summary>
    /// 端子情報
    /// 左、右それぞれ文字列で保存
    /// 端子接続の際はここの名前で名前の結合をする
    /// </summary>
    [Serializable()]
    [Obfuscation(Exclude = true, Feature = "-rename")]
    public class Terminal
    {
        public string left { get; set; }
        public string right { get; set; }
    }
    /// <summary>
    /// 盤面上のコンポーネントのアイテム
    /// </summary>
    [Serializable()]
    [Obfuscation(Exclude = true, Feature = "-rename")]
    public class Component
    {
        public string name { get; set; }
        public string display_name { get; set; }

        public string comment { get; set; }
        public bool IsCommentLinked { get; set; }
        /// <summary>
        /// Terminalに保存
        /// </summary>
        public Terminal term;
        /// <summary>
        /// NewComponent, AddComponents and DeleteComponents pass "None" here. The parameterless
        /// constructor leaves it empty.
        /// </summary>
        public string Actual_Arduino_Port = "";

        public string Time = "";

        public PortDirection portDirection;
        public Components type;
        public PositionXY Position;
        public string contents;
        public bool QinputPullUp;
        /// <summary>
        /// はじめのみ
        /// </summary>
        public Component()
        {
            name = "";
            display_name = "";
            term = new Terminal();
            this.Actual_Arduino_Port = "";
            this.portDirection = PortDirection.IN;
            // A default-built component is a wire, unlike cells created through ComponentManager,
            // which pass Components.None or a chosen type.
            this.type = Components.wire;
            IsCommentLinked = true;//メインのコンポーネントのボタン、なら複数形になるのでtrueが優先
            Position = new PositionXY();
            contents = "";
        }

        /// <summary>
        /// Sets name and display_name to the same value and clears comment. Position and Time are
        /// not assigned here, so they keep their field defaults.
        /// </summary>
        public Component(string _name,Terminal _term, string _Actual_Arduino_Port, PortDirection _portDirection,Components _type,string _contents = "",bool QinputPullUp = false)
        {
            this.name = _name;
            display_name = _name;
            this.term = _term;
            this.Actual_Arduino_Port = _Actual_Arduino_Port;
            this.portDirection = _portDirection;
            this.type = _type;
            this.comment = "";
            IsCommentLinked = true;//メインのコンポーネントのボタン、なら複数形になるのでtrueが優先
            this.contents = _contents;
        }
    }

    /// <summary>
    /// クリップボードへのコピー用クラス
    /// </summary>
    [Serializable()]
    [Obfuscation(Exclude = true, Feature = "-rename")]
    public class ComponentManager
    {
        /// <summary>
        /// コンポーネントのリストのリスト
        /// </summary>
        public List<List<Component>> Com = new List<List<Component>>();
        /// <summary>
        /// ORのリスト
        /// </summary>
        public List<ORList_Index> Or = new List<ORList_Index>();

        /// <summary>
        /// Source of generated names for new cells. ClearAll replaces it with a fresh generator.
        /// </summary>
        private NameGenerator ng = new NameGenerator();

        /// <summary>
        /// Set by every edit and also by NewComponent, which is why the constructors reset it to
        /// false after building the initial grid.
        /// </summary>
        public bool modified;

        /// <summary>
        /// Snapshots in order. Entries past CurrentPos_History are redo steps until the next
        /// AddHistory drops them.
        /// </summary>
        public List<HistoryItem> History = new List<HistoryItem>();

        /// <summary>
        /// Index of the snapshot that matches the current Com and Or, or -1 when History is empty.
        /// </summary>
        public int CurrentPos_History = -1;

        /// <summary>
        /// 初期値での初期化
        /// </summary>
        public ComponentManager()
        {
            // Builds a 4-row by 5-column grid of empty cells without per-row history. NewComponent
            // still sets modified, hence the reset below.
            for (int i = 0; i<4; i++)
            {
                Com.Add(NewComponentTrack(5, false));
            }
            modified = false;

            // The NewFile snapshot becomes History[0], the floor that Undo never moves below.
            AddHistory(OperationList.NewFile);
        }

        public ComponentManager(int row, int column)
        {
            // Same as the default constructor but with the given row and column counts.
            for (int i = 0; i < row; i++)
            {
                Com.Add(NewComponentTrack(column, false));
            }
            modified = false;

            AddHistory(OperationList.NewFile);
        }

        /// <summary>
        /// 列数だけ指定したコンポーネントのリストを追加する
        /// </summary>
        /// <param name="column">列数</param>
        /// <returns>生成したコンポーネント型のリスト</returns>
        public List<Component> NewComponentTrack(int column,bool QReportModified = true)
        {
            List<Component> Ret = new List<Component>();

            // Each cell is a separate None component with its own generated name.
            for (int j = 0; j< column; j++)
            {
                Ret.Add(NewComponent(Components.None));
            }
            // With reporting on, an AddRow snapshot is taken of Com as it stands at this call. The
            // returned row is not yet part of Com.
            if(QReportModified)
            {
                modified = true;

                AddHistory(OperationList.AddRow);
            }
            return Ret;
        }

        /// <summary>
        /// 任意のコンポーネントを作成する
        /// </summary>
        /// <param name="c">追加するコンポーネント型</param>
        /// <returns>追加したコンポーネント型</returns>
        public Component NewComponent(Components c)
        {
            // Marks the manager modified even though the component is not yet placed in the grid.
            modified = true;

            return new Component(ng.CreateName( c, true), new Terminal(), "None",PortDirection.IN, c, "", false);
        }

        /// <summary>
        /// ORの追加
        /// </summary>
        /// <param name="from">始点</param>
        /// <param name="to">終点</param>
        /// <returns>エラーが起こったらその内容が帰る</returns>
        public string AddOr(RowColumn from,RowColumn to)
        {
            // Error messages are in Japanese. On either rejection nothing is added and no history
            // is recorded. Example: from (1,2) to (1,4) is rejected because both ends are on row
            // 1.
            if (from.row == to.row)
            {
                return "行が同じです。";
            }

            // Columns are checked against the width of row 0 only.
            if (from.column >= Com[0].Count || to.column >= Com[0].Count)
            {
                return "列が範囲外です";
            }
            
            // Stores the caller's own RowColumn objects, so a later MoveOr shifts those same
            // objects in place.
            Or.Add( new ORList_Index() { from = from, to = to }) ;
            modified = true;

            AddHistory(OperationList.AddOr);

            return "";
        }

        /// <summary>
        /// 指定座標を端点とし、上側に伸びるORを削除する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string DeleteUpOr(RowColumn index)
        {
            // Indices of matching ORs are collected first so that removal does not disturb the
            // scan.
            List<int> IndexInList = new List<int>();

            //ORを削除
            for (int i = 0; i < Or.Count; i++)
            {
                if (Or[i].from == index || Or[i].to == index)//And時に上を含む場合は型一致しないため無し
                {
                    // Keeps only ORs lying on or above the given cell. Example: index (2,1)
                    // removes an OR from (0,1) to (2,1) but keeps one from (2,1) to (4,1).
                    if(Or[i].from.row <= index.row && Or[i].to.row <= index.row)
                    IndexInList.Add(i);                    
                }
            }
            // With no match, returns the message and records no history.
            if(IndexInList.Count == 0)
            {
                return "ORなし";
            }

            // Removes from the highest index down so the earlier stored indices still point at the
            // right entries.
            for (int i = IndexInList.Count-1;i>=0; i--)
            {
                Or.RemoveAt(IndexInList[i]);
            }
            modified = true;

            AddHistory(OperationList.DeleteOr);

            return "";
        }

        /// <summary>
        /// 指定座標を端点とし、下側に伸びるORを削除する
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string DeleteDownOr(RowColumn index)
        {
            List<int> IndexInList = new List<int>();

            //ORを削除
            for (int i = 0; i < Or.Count; i++)
            {
                if (Or[i].from == index || Or[i].to == index)//And時に上を含む場合は型一致しないため無し
                {
                    // Mirror of DeleteUpOr: both rows must be at or below the given cell. So index
                    // (2,1) removes an OR from (2,1) to (4,1) but keeps one from (0,1) to (2,1).
                    if (Or[i].from.row >= index.row && Or[i].to.row >= index.row)
                        IndexInList.Add(i);
                }
            }
            if (IndexInList.Count == 0)
            {
                return "ORなし";
            }

            // Same back-to-front removal as in DeleteUpOr, keeping the collected indices valid.
            for (int i = IndexInList.Count - 1; i >= 0; i--)
            {
                Or.RemoveAt(IndexInList[i]);
            }
            modified = true;

            AddHistory(OperationList.DeleteOr);

            return "";
        }

        /// <summary>
        /// or削除
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public string DeleteOr(int i)
        {
            // Removes by position in Or, with no endpoint checks.
            Or.RemoveAt(i);
            modified = true;

            AddHistory(OperationList.DeleteOr);

            return "";
        }

        /// <summary>
        /// コンポーネントの追加
        /// </summary>
        /// <param name="i">追加するインデックス</param>
        /// <param name="n">追加する型</param>
        /// <returns>エラーが起こったらその内容が帰る</returns>
        public string AddComponents(RowColumn i, Components n, bool EMPTY_NAME)
        {
            // Checks the target against the row count and the width of row 0. An out-of-range cell
            // returns the message with no history.
            if (i.row >= Com.Count || i.column >= Com[0].Count)
            {
                return "インデックスの範囲外";
            }

            // EMPTY_NAME gives the new component an empty name instead of a generated one. The
            // cell's previous component is replaced outright.
            Component c = new Component(EMPTY_NAME ? "":ng.CreateName(n,true), new Terminal(), "None", PortDirection.IN, n, "", false);
            Com[i.row][i.column] = c;

            AddHistory(OperationList.AddComponent);
            modified = true;

            return "";
        }
        /// <summary>
        /// コンポーネントの削除
        /// </summary>
        /// <param name="i">削除するインデックス</param>
        /// <returns>エラーが起こったらその内容が帰る</returns>
        public string DeleteComponents(RowColumn i)
        {
            // Deleting means overwriting the cell with a fresh None component carrying a generated
            // name, so the grid keeps its shape.
            Component c = new Component(ng.CreateName(Components.None, true), new Terminal(), "None", PortDirection.IN, Components.None, "", false);
            Com[i.row][i.column] = c;

            AddHistory(OperationList.DeleteComponent);
            modified = true;

            return "";
        }

        /// <summary>
        /// 行をインサート
        /// ORのindexはずらす
        /// </summary>
        /// <param name="i">行番i-1と行番iの間に挿入される</param>
        /// <returns>エラーが起こったらその内容が帰る</returns>
        public string AddRow(int i)
        {
            // The row is built without reporting, so the only AddRow snapshot is the one below;
            // the column count is taken from row 0, which assumes a rectangular grid.
            Com.Insert(i, NewComponentTrack(Com[0].Count, false));
            // Shifts every OR endpoint on row i or below down by one, so ORs keep pointing at the
            // same cells. Example: inserting at row 1 moves an OR from (0,2) to (2,2) so that it
            // ends at (3,2).
            MoveOr(i, +1);

            AddHistory(OperationList.AddRow);
            modified = true;

            return "";
        }

        public string DeleteRow(int i)
        {
            // An OR with an end on row i goes with it; the endpoints below move up by one before
            // the row is removed, so an OR that spans row i shrinks.
            Or.RemoveAll(o => o.from.row == i || o.to.row == i);
            MoveOr(i, -1);
            Com.RemoveAt(i);

            AddHistory(OperationList.DeleteRow);
            modified = true;

            return "";
        }

        /// <summary>
        /// 列をインサート
        /// ORのindexはずらす
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public string AddColumn(int index)
        {
            // Shifts OR endpoints at column index or right of it one column right, before the
            // cells are inserted.
            MoveOr(index, 1, false);

            for (int i = 0;i<Com.Count; i++)
            {
                // Each row gets its own new None cell at the same position.
                Com[i].Insert(index, NewComponent(Components.None));
            }
            AddHistory(OperationList.AddColumn);
            modified = true;

            return "";
        }
        
        public string DeleteColumn( int index)
        {
            // As with rows, an OR with an end on the deleted column goes with it; the ORs right
            // of it move one column left.
            Or.RemoveAll(o => o.from.column == index || o.to.column == index);
            MoveOr(index, -1, false);

            // Rebuilds every row without column index and swaps the new grid in, rather than
            // removing cells in place.
            List<List<Component>> newComponents = new List<List<Component>>();
            for (int i = 0; i < Com.Count; i++)
            {
                List<Component> newrow = new List<Component>();
                for(int j = 0; j < Com[i].Count; j++)
                {
                    if(index != j)
                    {
                        newrow.Add(Com[i][j]);
                    }
                }

                newComponents.Add(newrow);
            }
            Com = newComponents;

            AddHistory(OperationList.DeleteColumn);
            modified = true;

            return "";
        }

        
        /// <summary>
        /// Adds dt to each OR endpoint whose row (or column, when IsRowOp is false) is at or past
        /// index. It then drops any OR whose two ends landed on the same cell. Example: MoveOr(2,
        /// -1) turns an OR from (1,3) to (4,3) into one from (1,3) to (3,3). It records no history;
        /// its callers do.
        /// </summary>
        public string MoveOr(int index, int dt = 1, bool IsRowOp=true)
        {
            List<int> RemList = new List<int>();
            //ORを移動する
            if (IsRowOp)
            {
                for (int i = 0; i < Or.Count; i++)
                {
                    if (Or[i].from.row >= index)
                    {
                        Or[i].from.row+=dt;
                    }
                    if (Or[i].to.row >= index)
                    {
                        Or[i].to.row+=dt;
                    }
                    // Uses the overloaded ==, so this tests for equal row and column, not the same
                    // object.
                    if (Or[i].from == Or[i].to)
                    {
                        RemList.Add(i);
                    }
                }
            }
            else
            {
                for (int i = 0; i < Or.Count; i++)
                {
                    if (Or[i].from.column >= index)
                    {
                        Or[i].from.column+=dt;
                    }
                    if (Or[i].to.column >= index)
                    {
                        Or[i].to.column+=dt;
                    }

                    // Same collapse check for column moves.
                    if (Or[i].from == Or[i].to)
                    {
                        RemList.Add(i);
                    }
                }
            }
            if (RemList.Count != 0)
            {
                // Removed from the back so the stored indices stay valid.
                for (int i = RemList.Count - 1; i >= 0; i--)
                {
                    Or.RemoveAt(RemList[i]);
                }
            }

            modified = true;

            return "";
        }
        /// <summary>
        /// リストの中に現在のindexが定義されていたらtrue
        /// </summary>
        /// <param name="index"></param>
        /// <param name="l"></param>
        /// <returns></returns>
        public bool IsIndexInList(int index, List<int> l)
        {
            // Linear scan. An empty list returns false.
            foreach(int i in l)
            {
                if (i == index) return true;
            }
            return false;
        }
        /// <summary>
        /// orリストの中に現在の座標が定義されていたらtrue
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        public bool IsIndexInOr(RowColumn r)
        {
            // True when r is either end of any OR, compared by row and column values.
            for (int i = 0; i < Or.Count; i++)
            {
                if (Or[i].from == r || Or[i].to == r)
                {
                    return true;
                }
            }
            return false;
        }

        public void ClearHistory()
        {
            // Drops all snapshots but leaves Com and Or as they are, so Undo and Redo do nothing
            // until the next AddHistory.
            History = new List<HistoryItem>();
            CurrentPos_History = -1;
        }

        public void ClearAll()
        {
            // Empties the grid, ORs and history and resets naming. With no rows left and no
            // snapshot, methods that read Com[0] need rows added first.
            Com.Clear();
            Or.Clear();
            History.Clear();
            CurrentPos_History = -1;
            ng = new NameGenerator();
            modified = false;
        }

        public void AddHistory(OperationList operation)
        {
            if(History == null)
            {
                History = new List<HistoryItem>();
            }

            // When an edit follows an undo, the redo entries above the current position are
            // dropped first; the snapshot at the position is the current state and stays.
            // Example: 5 items, position 2, so items 3 and 4 are removed and the position stays 2.
            if (CurrentPos_History + 1 != History.Count)
            {
                //Redo機能を失わせる。
                History.RemoveRange(CurrentPos_History + 1, History.Count - CurrentPos_History - 1);
                CurrentPos_History = History.Count - 1;
            }

            // The snapshot holds the results of DeepCopyUtils.DeepCopy on Com and Or, and Undo and
            // Redo restore through the same call.
            var temp = new HistoryItem();
            temp.com = (List<List<Component>>)DeepCopyUtils.DeepCopy(Com);
            temp.or = (List<ORList_Index>)DeepCopyUtils.DeepCopy(Or);
            temp.Operation = operation;
            History.Add(temp);

            // The position now indexes the snapshot just added. Example: with 3 entries at
            // position 2, a new edit gives 4 entries at position 3.
            CurrentPos_History ++;
        }

        public List<string> GetHistoryAsOperation()
        {
            List<string> history_str = new List<string>();
            foreach(var h in History)
            {
                // Each line is the operation name directly followed by the row count, then the
                // width of row 0, such as "NewFile4 , 5" for the default grid. This needs every
                // snapshot to have at least one row.
                history_str.Add(h.Operation.ToString() + h.com.Count.ToString() + " , " + h.com[0].Count.ToString());
            }
            return history_str;
        }

        public void Undo()
        {
            if (History == null) return;
            // Position 0 holds the first snapshot, so there is nothing earlier to restore. A
            // position of -1 means the history is empty.
            if (CurrentPos_History <= 0) return;

            CurrentPos_History -= 1;

            // Replaces Com and Or with the earlier snapshot. modified is left untouched.
            Com = (List<List<Component>>)DeepCopyUtils.DeepCopy(History[CurrentPos_History].com);
            Or = (List<ORList_Index>)DeepCopyUtils.DeepCopy(History[CurrentPos_History].or);
        }

        public void Redo()
        {
            if (History == null) return;
            // Stops at the newest snapshot. When an edit follows an undo, AddHistory has already
            // removed the redo entries.
            if (CurrentPos_History >= History.Count - 1) return;

            CurrentPos_History  += 1;

            Com = (List<List<Component>>)DeepCopyUtils.DeepCopy(History[CurrentPos_History].com);
            Or = (List<ORList_Index>)DeepCopyUtils.DeepCopy(History[CurrentPos_History].or);
        }
    }
}
