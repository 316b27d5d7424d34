/*
 * Small types shared by the netlist code: a union-find over terminal ids, a grid position tagged
 * with a side, a name-to-expression replacement pair, and a cell's pair of terminal ids.
 */
namespace Seqduino.Core
{
    /// <summary>
    /// The side of a component: its left or its right terminal.
    /// </summary>
    public enum Side { left, right }

    /// <summary>
    /// Disjoint sets over the terminal ids 0..size-1, joined with union and compared by their
    /// root.
    /// </summary>
    public class UnionFind
    {
        int[] parent;

        public UnionFind(int size)
        {
            parent = new int[size];
            for (int i = 0; i < size; i++)
            {
                parent[i] = i;
            }
        }

        /// <summary>
        /// Uses path halving: each step points x at its grandparent, so repeated finds flatten the
        /// tree without recursion.
        /// </summary>
        public int find(int x)
        {
            while (parent[x] != x)
            {
                parent[x] = parent[parent[x]];
                x = parent[x];
            }
            return x;
        }

        /// <summary>
        /// b's root is always hung under a's root, with no rank, so a merged set keeps the root of
        /// the first argument's set.
        /// </summary>
        public void union(int a, int b)
        {
            int ra = find(a);
            int rb = find(b);
            if (ra != rb)
            {
                parent[rb] = ra;
            }
        }

        public bool connected(int a, int b)
        {
            return find(a) == find(b);
        }
    }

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
    /// Pairs a component name with the expression that stands for it; an empty to marks an entry
    /// that RepRepList skips.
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

    public class ComponentTerminal
    {
        public string name;
        /// <summary>
        /// Terminal ids as numbered by AssignNodeNameToComponents, later overwritten with their
        /// union-find roots.
        /// </summary>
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
