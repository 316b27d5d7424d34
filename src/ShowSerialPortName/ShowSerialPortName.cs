/*
 * Returns the names of the serial ports currently visible to the machine, through
 * SerialPort.GetPortNames.
 */
using System;
using System.IO.Ports;

namespace ShowSerialPortName
{
    class ShowSerialPortName
    {
        /// <summary>
        /// シリアルポートの一覧を取得する
        /// </summary>
        /// <returns></returns>
        public static String[] GetDeviceNames()
        {
            return SerialPort.GetPortNames();
        }
    }
}
