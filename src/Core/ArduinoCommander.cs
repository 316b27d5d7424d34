/*
 * Maps a board choice to its board identifier string and builds the upload arguments for the
 * Arduino command line, naming the board, the serial port and the sketch to upload.
 */
namespace Seqduino.Core
{
    public static class ArduinoCommander
    {
        public enum Boards
        {
            Arduino_Uno,
            Arduino_Nano,
            Arduino_Nano_Old_Bootloader
        }

        /// <summary>
        /// Any value outside the three listed boards returns an empty string, which then appears as
        /// an empty --board value.
        /// </summary>
        public static string GetBoardName(Boards b)
        {
            string s = "";
            switch (b)
            {
                case Boards.Arduino_Nano:
                    s = "arduino:avr:nano:cpu=atmega328";
                    break;
                case Boards.Arduino_Nano_Old_Bootloader:
                    s = "arduino:avr:nano:cpu=atmega328old";
                    break;
                case Boards.Arduino_Uno:
                    s = "arduino:avr:uno";
                    break;
                default:
                    break;
            }
            return s;
        }
        /// <summary>
        /// The sketch path is quoted, so a path with spaces stays one argument.
        /// </summary>
        public static string GetExecuteCommand(Boards board, string com, string sketch_path)
        {
            return string.Format("--board {0} --port {1} --upload \"{2}\"", GetBoardName(board), com, sketch_path);
        }
    }
}
