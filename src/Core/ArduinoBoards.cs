using System;
using System.Collections.Generic;


namespace Seqduino.Core
{
	/// <summary>
	/// Describes one supported board: its display name, its digital and analog pin counts, and the
	/// board selector passed to the Arduino CLI.
	/// </summary>
	public class Board
	{
		/// <summary>
		/// ボード名を返します
		/// </summary>
		public string Name
		{ get; set; }

		/// <summary>
		/// デジタルI/Oピンの数を返します
		/// </summary>
		public int digitalPinNum
		{ get; set; }

		/// <summary>
		/// アナログI/Oピンの数を返します
		/// </summary>
		public int analogPinNum
		{ get; set; }


		/// <summary>
		/// Arduino CLIで実行する際に指定するボードセレクタコードを返します
		/// </summary>
		public string boardSelectorCMD
		{ get; set; }
    }

	/// <summary>
	/// サポート対象のボードを定義した静的クラス
	/// </summary>
	static class ArduinoBoards
	{
		/// <summary>
		/// サポートされているボードの一覧を取得します
		/// </summary>
		/// <returns></returns>
		public static List<Board> GetAllBoardsList()
		{
			// A new list is built on every call, but it holds the same shared static Board
			// instances, so edits to an element change that board everywhere.
			return new List<Board>()
			{
				Mega2560,nanoOld,nano,Uno
			};
		}

		/// <summary>
		/// arduino-cliで実行する際のスケッチセレクタを作成します
		/// </summary>
		/// <param name="board">スケッチ作成時に選択したボードオブジェクト</param>
		/// <param name="com">スケッチ作成時に選択したCOMポート番号(COM〇の表記で)</param>
		/// <param name="sketch_path">スケッチファイルのパス</param>
		/// <returns></returns>
		public static String GetExecuteCommand(Board board, String com, String sketch_path)
		{
			// Example: for Uno on COM3 this gives: --board arduino:avr:uno --port COM3 --upload
			// "<sketch_path>". The path is quoted, so one with spaces stays one argument.
			return string.Format("--board {0} --port {1} --upload \"{2}\"", board.boardSelectorCMD, com, sketch_path);
		}

		/// <summary>
		/// ボードの名前から検索し、一致したボードの情報を返します。
		/// 一致しない場合は空のボードを返します
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static Board FindBoardByName(String name)
		{
			foreach (Board b in GetAllBoardsList())
			{
				if (b.Name == name)
				{
					return b;
				}
			}
			// When no name matches, a fresh Board is returned with a null name and selector and
			// zero pins, so GetActualPort gives an empty list for it.
			return new Board();

		}

		public static Board Mega2560 = new Board()
		{
			Name = "Arduino Mega 2560",
			analogPinNum = 16,
			digitalPinNum = 54,
			boardSelectorCMD = "arduino:avr:mega"
		};
		public static Board nanoOld = new Board()
		{
			Name = "Arduino nano (old bootloader)",
			analogPinNum = 6,
			digitalPinNum = 14,
			boardSelectorCMD = "arduino:avr:nano:cpu=atmega328"
		};
		public static Board nano = new Board()
		{
			Name = "Arduino nano",
			analogPinNum = 6,
			digitalPinNum = 14,
			boardSelectorCMD = "arduino:avr:nano:cpu=atmega328old"
		};
		public static Board Uno = new Board
		{
			Name = "Arduino Uno",
			analogPinNum = 6,
			digitalPinNum = 14,
			boardSelectorCMD = "arduino:avr:uno"
		};


		/// <summary>
		/// Lists pin labels with digital pins first as bare numbers, then analog pins with an "A"
		/// prefix. Example: Uno gives "0".."13" followed by "A0".."A5", 20 entries in all.
		/// </summary>
		public static List<String> GetActualPort(Board targetBoard)
		{

			List<string> ActualPort = new List<string>();

			// ボードのディジタルピンを定義
			for (int i = 0; i < targetBoard.digitalPinNum; i++)
			{
				ActualPort.Add(i.ToString());
			}
			// ボードのアナログピンを定義
			for (int i = 0; i < targetBoard.analogPinNum; i++)
			{
				ActualPort.Add("A" + i);
			}
			return ActualPort;
		}
	}
}
