namespace Seqduino.Core
{
    /// <summary>
    /// A grid cell position together with the side of the component being referred to.
    /// </summary>
    class RowColumn_and_Side : RowColumn
    {
        public Side side;

        public RowColumn_and_Side(int _row, int _column, Side _side)
        {
            this.row = _row;
            this.column = _column;
            this.side = _side;
        }

        public RowColumn_and_Side(RowColumn rc, Side _side)
        {
            this.row = rc.row;
            this.column = rc.column;
            this.side = _side;
        }
    }

    /// <summary>
    /// A pair of strings: the text to find and what to put in its place.
    /// </summary>
    class ReplaceList
    {
        public string target;
        public string to;

        public ReplaceList()
        {
            this.target = "";
            this.to = "";
        }

        public ReplaceList(string _targe, string _to)
        {
            this.target = _targe;
            this.to = _to;
        }
    }

    /// <summary>
    /// A named component placed at a grid cell, with its type and two integer terminal values, left
    /// and right.
    /// </summary>
    public class ComponentTerminal
    {
        public string name;
        public int left;
        public int right;
        public RowColumn rc;
        public Components componentType;

        public ComponentTerminal(string _name, int _left, int _right, RowColumn _rc, Components _componentType)
        {
            name = _name;
            left = _left;
            right = _right;
            rc = _rc;
            componentType = _componentType;
        }
    }
}
