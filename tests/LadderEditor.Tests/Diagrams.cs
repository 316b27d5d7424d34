using Seqduino;

namespace LadderEditor.Tests
{
    /// <summary>
    /// Builds diagrams through ComponentManager as the editor does, then sets what frmComponent
    /// would.
    /// </summary>
    static class Diagrams
    {
        public static Component Part(ComponentManager cm, int row, int column, Components type, string name, string pin = "None", string time = "")
        {
            cm.AddComponents(new RowColumn(row, column), type, false);
            var c = cm.Com[row][column];
            c.name = name;
            c.Actual_Arduino_Port = pin;
            c.Time = time;
            return c;
        }

        /// <summary>
        /// X1 (pin 2) and X2 (pin 3) joined by an OR feed the output Y1 (pin 13) through a wire.
        /// </summary>
        public static ComponentManager OrRung()
        {
            var cm = new ComponentManager(2, 3);
            Part(cm, 0, 0, Components.aSwitch, "X1", "2");
            Part(cm, 1, 0, Components.aSwitch, "X2", "3");
            Part(cm, 0, 1, Components.wire, "");
            Part(cm, 0, 2, Components.Output, "Y1", "13");
            cm.AddOr(new RowColumn(0, 0), new RowColumn(1, 0));
            return cm;
        }
    }
}
