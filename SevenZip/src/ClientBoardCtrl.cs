/*
 * One board: a title, an image and a list of info strings, read from JSON.
 */
using System.Collections.Generic;

public class ClientBoardCtrl
{
	public string boardTitle;

	public string boardImage;

	public List<string> boardInfo;
}
