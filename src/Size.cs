/*
 * Small value and settings types: integer and double sizes, two System.Drawing color palettes,
 * line widths, and RowColumn, the cell address used by the grid and its ORs. RowColumn.getIndex
 * turns a point into a cell from a header width and a cell size. RowColumn compares by row and
 * column, so OR endpoints match by value rather than by reference.
 */
using System;

namespace Seqduino
{
    public enum ORSTATUS { INIT, OR_NOT_IN_FROM, OR_NOT_IN_TO}
    public enum ORRANGE {ROW,COLUMN}

    /// <summary>
    /// Integer width and height. getIndex divides a point by these to find a cell.
    /// </summary>
    public class Size
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
    class SizeD
    {
        public double Width { get; set; }
        public double Height { get; set; }
    }

    /// <summary>
    /// 色設定クラス
    /// </summary>
    class ColorManager
    {
        /// <summary>
        /// ワイヤーの色
        /// </summary>
        public System.Drawing.Color Wire { get; set; }
        /// <summary>
        /// コンポーネントの色
        /// </summary>
        public System.Drawing.Color Component { get; set; }
        /// <summary>
        /// 選択線の色
        /// </summary>
        public System.Drawing.Color Selection { get; set; }
        /// <summary>
        /// エラー選択線の色
        /// </summary>
        public System.Drawing.Color ErrorSelection { get; set; }
        /// <summary>
        /// 背景色
        /// </summary>
        public System.Drawing.Color Bkgnd { get; set; }
        
        /// <summary>
        /// 行と列に枠をつける色
        /// </summary>
        public System.Drawing.Color Header { get; set; }

        /// <summary>
        /// コンポーネントの名前の文字列色
        /// </summary>
        public System.Drawing.Brush Name { get; set; }
        /// <summary>
        /// 選択時のワイヤーの色
        /// </summary>
        public System.Drawing.Color Wire_Select { get; set; }
        /// <summary>
        /// 選択時のコンポーネントの色
        /// </summary>
        public System.Drawing.Color Component_Select { get; set; }
        /// <summary>
        /// 選択時の文字列描画色
        /// </summary>
        public System.Drawing.Brush Name_Select { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ColorManager()
        {
            // Default light palette. DarkTheme overwrites all ten properties but keeps the same
            // Selection and *_Select values.
            Component   = System.Drawing.Color.BlueViolet;
            Wire        = System.Drawing.Color.DeepSkyBlue;
            Bkgnd       = System.Drawing.Color.WhiteSmoke;
            Selection   = System.Drawing.Color.LightBlue;
            ErrorSelection = System.Drawing.Color.Red;
            Header      = System.Drawing.Color.Gray;

            Name        = System.Drawing.Brushes.Black;
            Name_Select = System.Drawing.Brushes.Red;
            Wire_Select = System.Drawing.Color.Red;
            Component_Select = System.Drawing.Color.Red;
        }

        /// <summary>
        /// Switches every color and brush to the dark palette, with ErrorSelection turning yellow
        /// instead of red.
        /// </summary>
        public void DarkTheme()
        {
            Component = System.Drawing.Color.Gold;
            Wire = System.Drawing.Color.LightGreen;
            Bkgnd = System.Drawing.Color.LightSlateGray;
            Selection = System.Drawing.Color.LightBlue;
            ErrorSelection = System.Drawing.Color.Yellow;
            Header = System.Drawing.Color.White;

            Name = System.Drawing.Brushes.White;
            Name_Select = System.Drawing.Brushes.Red;
            Wire_Select = System.Drawing.Color.Red;
            Component_Select = System.Drawing.Color.Red;
        }
    }

    /// <summary>
    /// 線の幅を指定するクラス
    /// </summary>
    class ThickenessManager
    {
        /// <summary>
        /// ワイヤーの幅
        /// </summary>
        public float Wire { get; set; }
        /// <summary>
        /// コンポーネントの幅
        /// </summary>
        public float Component { get; set; }
        /// <summary>
        /// 選択線の幅
        /// </summary>
        public float Selection { get; set; }

        /// <summary>
        /// 選択時のコンポーネントの幅
        /// </summary>
        public float Component_Select { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ThickenessManager()
        {
            // Wire and Component are both 4. The selected component width and the selection line
            // are each 1.5 times that, giving 6.
            Wire = Component = 4.0f;
            Component_Select = Component * 1.5f;
            Selection = 1.5f * Wire;
        }
    }

    /// <summary>
    /// 行か列かで呼び分けるための引数とする用のenum
    /// </summary>
    public enum ROW_COLUMN { ROW,COLUMN}
    /// <summary>
    /// 行と列を表現するクラス
    /// </summary>
    [Serializable()]
    [System.Reflection.Obfuscation(Exclude = true, Feature = "-rename")]
    public class RowColumn
    {
        /// <summary>
        /// Public mutable fields. MoveOr changes them in place on stored OR endpoints.
        /// </summary>
        public int row;
        public int column;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public RowColumn()
        {
            row = column = 0;
        }
        /// <summary>
        /// コンストラクタ配列
        /// </summary>
        /// <param name="_row">行</param>
        /// <param name="_column">列</param>
        public RowColumn( int _row ,int _column)
        {
            row = _row;
            column = _column;
        }

        /// <summary>
        /// マウスポインタの座標と引数のサイズからindexを算出して
        /// RowColumnクラスにして返す。
        /// </summary>
        /// <param name="pt">マウスポインタの座標</param>
        /// <returns>RowColumn</returns>
        public static RowColumn getIndex(System.Drawing.Point pt,int HeaderWidth ,Size UnitSize)
        {
            // Integer division truncates toward zero. Example: point (130, 75) with header 30 and
            // a 50 by 25 cell gives row 3, column 2. An X of 10 gives (10-30)/50 = 0, so points
            // inside the header also land in column 0.
            return new RowColumn(
                pt.Y / UnitSize.Height,
                ((pt.X - HeaderWidth) / UnitSize.Width));
        }
        
        #region "オーバーロードしているものを関数化"

        public override bool Equals(object obj)
        {
            // Only instances of exactly the same runtime type can compare equal, so a subclass
            // instance never equals a base instance.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            RowColumn s_obj = (RowColumn)obj;
            return (row == s_obj.row) && (column == s_obj.column);
        }
        public override int GetHashCode()
        {
            // Every instance shares one hash code, which stays consistent with Equals even when
            // row and column change.
            return 1;
        }
        #endregion

        /// <summary>
        /// == != の演算子オーバーロード
        /// </summary>
        #region "オーバーロードしているので個別に記載"
        public static bool operator != (RowColumn r1,RowColumn r2)
        {
            // Defined through == so the two operators never disagree.
            return !(r1==r2);
        }
        public static bool operator ==( RowColumn r1 ,RowColumn r2)
        {
            // The same reference, including both null, counts as equal. A null on one side is
            // unequal. Otherwise row and column are compared.
            if (ReferenceEquals(r1, r2)) return true;
            if (ReferenceEquals(r1, null) || ReferenceEquals(r2, null)) return false;
            if (r1.row == r2.row && r1.column == r2.column)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
