/*
 * Holds one level's board settings and moves them between a binary .bytes file and memory.
 * SaveBoard copies its arguments into the fields and writes them to
 * Resources/Levels/Board{number}.bytes under the project's data folder. LoadBoard and
 * LoadBoardInGame read that asset back through Unity's Resources system. SaveGame and LoadGame
 * share one field order, which is the file layout, and both go through DravatroSerialization. A
 * missing asset only logs a warning, so the fields keep whatever values they had.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class BoardSaveObject 
{

	public int m_BoardNumber;
	public int m_Column;
	public int m_Row;
	public int m_MoveLimit;
	public int m_TimeLimit;
	public int m_FireflyPercentage;
	/// <summary>
	/// Tile values, one per cell. SaveBoard stores the caller's array here, so its length comes
	/// from i_Grid.
	/// </summary>
	public int[] m_Grid;
	public int m_1Star;
	public int m_2Star;
	public int m_3Star;

    /// <summary>
    /// Written and read with the other fields but never set by SaveBoard, so a board saved through
    /// SaveBoard stores whatever this array holds, which is three zeros on a fresh instance.
    /// </summary>
    public int[] m_StarsList = new int[3];

	/// <summary>
	/// Serialized as a list of ints. A failed load leaves it as the empty list created here.
	/// </summary>
	public List<int> m_HackRoute = new List<int>();

    /// <summary>
    /// Copies every argument into the matching field and writes the file at once, replacing any
    /// earlier board with the same number. m_StarsList is not among the arguments.
    /// </summary>
    public void SaveBoard(int i_BoardNumber, int i_Column, int i_Row, int i_MoveLimit, int i_TimeLimit, int i_FireflyPercentage, int i_1Star, int i_2Star, int i_3Star, int[] i_Grid, List<int> i_HackRoute)
	{
		int l_NumberOfTiles = i_Column * i_Row;

		m_Grid = new int[l_NumberOfTiles];

		m_BoardNumber = i_BoardNumber;
		m_Column = i_Column;
		m_Row = i_Row;
		m_MoveLimit = i_MoveLimit;
		m_TimeLimit = i_TimeLimit;
		m_FireflyPercentage = i_FireflyPercentage;
		m_1Star = i_1Star;
		m_2Star = i_2Star;
		m_3Star = i_3Star;
		m_Grid = i_Grid;
		m_HackRoute = i_HackRoute;

		SaveDataToFile();
	}
	
	/// <summary>
	/// Fills this instance in place from the Board{number} resource. If the board is missing, the
	/// fields keep their current values.
	/// </summary>
	public void LoadBoard(int i_BoardNumber)
	{
        LoadDataFromFile(i_BoardNumber, true);
	} 

    /// <summary>
    /// Always returns a fresh instance, so a missing resource gives one with default fields (null
    /// grid, empty hack route) rather than null.
    /// </summary>
    public static BoardSaveObject LoadBoardInGame(int i_BoardNumber)
    {
        BoardSaveObject l_Board = new BoardSaveObject();
        l_Board.LoadDataFromFile(i_BoardNumber,false);
        return l_Board;
    }

	/// <summary>
	/// The write order here is the file format. LoadGame reads the same sequence, so adding,
	/// removing or reordering a field must be done in both methods, or older board files will be
	/// read out of step.
	/// </summary>
	public void SaveGame(BinaryWriter ao_OutputStream)
	{
		// Write all the data members in the file. 
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_BoardNumber);
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_Column);
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_Row);
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_MoveLimit);
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_TimeLimit);
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_FireflyPercentage);
        DravatroSerialization.DravatroSerializer<int[]>.Write(ao_OutputStream, m_StarsList);
		DravatroSerialization.DravatroSerializer<int[]>.Write(ao_OutputStream, m_Grid);
		DravatroSerialization.DravatroSerializer<List<int>, int>.Write(ao_OutputStream, m_HackRoute);
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_1Star);
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_2Star);
		DravatroSerialization.DravatroSerializer<int>.Write(ao_OutputStream, m_3Star);
	}

	/// <summary>
	/// Mirror of SaveGame: each Read fills its field by reference, in the same order it was
	/// written.
	/// </summary>
	private void LoadGame(BinaryReader ao_InputStream)
	{
		// Read all the data members from the file. 
		
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_BoardNumber);
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_Column);
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_Row);
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_MoveLimit);
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_TimeLimit);
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_FireflyPercentage);
        DravatroSerialization.DravatroSerializer<int[]>.Read(ao_InputStream, ref m_StarsList); 
		DravatroSerialization.DravatroSerializer<int[]>.Read(ao_InputStream, ref m_Grid);
		DravatroSerialization.DravatroSerializer<List<int>, int>.Read(ao_InputStream, ref m_HackRoute);
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_1Star);
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_2Star);
		DravatroSerialization.DravatroSerializer<int>.Read(ao_InputStream, ref m_3Star);
	}

	/// <summary>
	/// The path is built from Application.dataPath. For example, board 12 goes to
	/// .../Resources/Levels/Board12.bytes, under a Resources folder where LoadDataFromFile can find
	/// it.
	/// </summary>
	private void SaveDataToFile()
	{
		string l_FolderPath = Application.dataPath;		
		string l_FilePath = l_FolderPath + @"/Resources/Levels/Board" + m_BoardNumber + @".bytes"; 

		try
		{
			// Creates Resources/Levels when it is missing. A failure here is only logged, and
			// File.Open below may then throw.
			if(!Directory.Exists(Path.GetDirectoryName(l_FilePath)))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(l_FilePath));
			}
		}
		catch
		{
			Debug.LogWarning("[SaveDataToFile] Something went wrong while checking directory");
		}

		// FileMode.Create truncates an existing file. The using block closes the stream even if
		// SaveGame throws.
		using(BinaryWriter writer = new BinaryWriter(File.Open(l_FilePath, FileMode.Create)))
		{
			// Write all the data members in the file. 
			SaveGame(writer);
		}
		
	}

    private void LoadDataFromFile(int i_BoardNumber, bool i_FromEditor)
	{
        // Resources.Load takes a path relative to a Resources folder, without the extension, so
        // "Levels/Board12" finds Board12.bytes, which Unity imports as a TextAsset.
        TextAsset l_TextAsset = Resources.Load("Levels/Board" + i_BoardNumber) as TextAsset;

        if (l_TextAsset != null && l_TextAsset.bytes != null)
        {
            // Wraps the asset's raw bytes in a memory stream so LoadGame reads them through a
            // BinaryReader just as it would a file.
            using (MemoryStream l_Memory = new MemoryStream(l_TextAsset.bytes))
            {
                using (BinaryReader reader = new BinaryReader(l_Memory))
                {
                    LoadGame(reader);
                }
            }
        }
        else
        {
            Debug.LogWarning("[LoadDataFromFile] File does not exist.");
        }
	}
}
