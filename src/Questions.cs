using UnityEngine;
using System.Collections.Generic;

using System;
using System.IO;
using System.Linq;




using System.Diagnostics;


/// <summary>
/// One parsed line of the questions file: the question text plus its answers.
/// </summary>
public class StringMap
{
    public StringMap()
    {

    }


    public string Quest { get; set; }
    public List<string> Answers = new List<string>();
}

public class Questions : MonoBehaviour {

    [SerializeField]
    private GameObject _QuestionBlocks;

	[SerializeField]
	private int _lineLength = 10;

	[SerializeField]
	private int _maxLines = 10;

	[SerializeField]
	public float _scrollTime = 2.0f;

	[SerializeField]
	private Vector3 _offset = new Vector3 (0, 0, -0.5f);

	[SerializeField]
	public bool isAnswered;

    [SerializeField]
    private Vector3 _spawnPos;

    public List<StringMap> AllQuests = new List<StringMap>();			//each line form questions document gets scanned and stored in this list


	/// <summary>
	/// Each line is split on '.'. Part 0 is the question, parts 1 up to the second-to-last are
	/// answers, and the last part is dropped. Example: "Q. a. b." gives "Q" with answers " a" and "
	/// b".
	/// </summary>
	bool Load(string fileName)											//loads the questions
	{
		// Encoding.Default is the system's default code page, not a fixed encoding.
		using (StreamReader sr = new StreamReader(fileName, System.Text.Encoding.Default))
		{
		string line;

			do
			{
				line = sr.ReadLine ();

				if (line != null) 
				{

                    string[] split = line.Split('.');                   //the first part is the question, the rest are the answers

                    StringMap map = new StringMap();




                    // String.Split always returns at least one element, so every line, including
                    // an empty one, becomes an entry.
                    if (split.Length > 0)
                    {
                        map.Quest = split[0];

                        for (int i = 1; i < split.Length - 1; i++)
                        {
                            // A part equal to exactly two spaces followed by x is left out of the
                            // answers.
                            if (split[i] == "  x")
                                continue;

                            map.Answers.Add(split[i]);                              //this function adds all answers to the list 
                        }

                        AllQuests.Add(map);
						// NumLines therefore matches AllQuests.Count.
						NumLines++;
                    }
				}
			} while(line != null);
			
			sr.Close();
				return true;
		}


	}
    
      
    private int NumLines;
    private int line;
    private TextMesh mesh;
    System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
    private List <string> Eventlog = new List<string>();
    GameObject[] AnswersPos;

    void Awake()
    {
        AnswersPos = GameObject.FindGameObjectsWithTag("Answer");
        // An object tagged Paper must exist at Awake. Blocks spawn 0.04 above it and 0.1 along z.
        _spawnPos = GameObject.FindGameObjectWithTag("Paper").transform.position + new Vector3(0.0f, 0.04f,  0.1f);
    }

    void Start () 
	{
		// This relative path resolves against the process working directory.
		Load ("./Assets/Resources/Questions.txt");

		mesh = GetComponent<TextMesh>();
		mesh.text = string.Empty;

        FillEventLog();
    }



	void Update () 
	{
		// The stopwatch keeps running across frames and is reset after each passing check.
		sw.Start();

		//new lines are read after the scroll time (in seconds) has passed
		if (sw.Elapsed.TotalSeconds > _scrollTime) 
		{

			if (line < Eventlog.Count) 
			{
				if (line >= _maxLines) 
				{
					mesh.text = mesh.text.Substring(Eventlog[line - _maxLines].Length + 1, mesh.text.Length - (Eventlog[line - _maxLines].Length + 1));
					mesh.text += Eventlog[line];
                    mesh.text += "\n";
                } 
				else 
				{
					mesh.text += Eventlog[line];
                    mesh.text += "\n";
                }
				line++;

			}

			sw.Reset ();
			
		}

		isAnswered = CheckAnswer ();

		if (isAnswered == true) 
		{
            mesh.text = string.Empty;
			Eventlog.Clear ();
			line = 0;
			isAnswered = false;

            // AnswersPos comes from the lookup done at the end of the previous frame.
            for (int i = 0; i < AnswersPos.Length; i++)
            {
                Destroy(AnswersPos[i]);
            }

            FillEventLog();

        }
        // Repeated every frame so that blocks spawned by FillEventLog are picked up.
        AnswersPos = GameObject.FindGameObjectsWithTag("Answer");
    }


	bool CheckAnswer()								//this functions checks if all answer objects have been flipped to the correct answer
	{
            Vector3 scr = GameObject.FindGameObjectWithTag("Screen").transform.position;

        for (int i = 0; i < AnswersPos.Length; i++)
        {
        }
        return false;
		
    }


	void FillEventLog()							//takes the current question and all answers and read's it to an eventlog list
	{
		// First question + answers

		int counter = 0;
		// The int overload of Range excludes the maximum, so the index runs from 0 to NumLines-1.
		// At least one question must be loaded.
		int LineNr = UnityEngine.Random.Range (0, NumLines);

		foreach (string question in Wrap (GetQuestion (LineNr), _lineLength)) 
		{
			Eventlog.Add (question);
		}

		foreach (string answer in DrawAnswers (LineNr)) 
		{
			foreach (string answerLine in Wrap (answer, _lineLength)) 
			{
				Eventlog.Add (answerLine);

				// Only answer lines containing '-' spawn a block. Blocks are numbered 1, 2, 3 and
				// each is placed one _offset further along. Example: the third block sits at -1.0
				// z from the spawn position.
				if (answerLine.Contains("-"))
                {
                    //spawn _questionblems sequentially next to each other with some gap
                    var go = Instantiate(_QuestionBlocks, _spawnPos + (_offset * counter), Quaternion.Euler(90.0f, 0.0f, 0.0f)) as GameObject;         //vector offset if you increment second + vector
                    // The Answer tag is what lets the next reset find and destroy these blocks.
                    go.tag = "Answer";
                    go.transform.localScale = new Vector3(0.03f, 0.03f, 0.03f);
                    go.transform.parent = GameObject.FindGameObjectWithTag("Paper").transform;
                    TextMesh mesh = go.GetComponent<TextMesh>();
                    counter++;
                    mesh.text = counter.ToString();

                }
            }
		}
	}

    string GetQuestion(int lineNr)              //gets the question of the given line
    {
        return AllQuests[lineNr].Quest;
    }

	/// <summary>
	/// Greedy word wrap on single spaces. Example: "ab cd ef" with length 6 gives " ab cd" and
	/// "ef". The joining space leads each line except those started after a break.
	/// </summary>
	List<string> Wrap(string str, int lineLength)
	{
		// Takes the first character of the string, the space character.
		string[] words = str.Split (" "[0]);
		List<string> lines = new List<string> ();

		string endLine = string.Empty;

		foreach (string word in words) 
		{
			string newLine = endLine + " " + word;

			if (newLine.Length > lineLength) 
			{
				lines.Add (endLine);
				endLine = word;

			} else 
			{
				endLine = newLine;
			}
		}
		lines.Add (endLine);

		return lines;
    }


	/// <summary>
	/// Copies the answers in file order.
	/// </summary>
	List<string> DrawAnswers(int lineNr)
	{
		List<string> answerlist = new List<string> ();
		
		for(int n = 0; n < AllQuests[lineNr].Answers.Count; n++)
        {
            answerlist.Add (AllQuests[lineNr].Answers[n]);
		}
		return answerlist;

    }

    void RemAnswers ()
	{
        GetComponent<TextMesh>().text = string.Empty;
    }
}
