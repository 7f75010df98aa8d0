/*
 * Makes a changing title on the object that carries Menue_Script. While that script's map is 4,
 * each frame has a 4 in 10 chance of replacing its text with a newly built name. RandomName
 * assembles the name and calls RandomLetter for each random piece.
 */
using UnityEngine;
using UnityEngine.UI;

public class Random_Name : MonoBehaviour
{
    Menue_Script ms;

    Text thetext;

    void Awake()
    {
        ms = gameObject.GetComponent<Menue_Script>();

        // The Text reference is read once here, so a later change to ms.text is not picked up.
        thetext = ms.text;
    }

    // Update is called once per frame
    void Update()
    {
       


        if (ms.map == 4)
        {
            // Integer Random.Range(0, 10) yields 0 to 9, so only 6 to 9 pass: a 40 percent chance
            // each frame.
            if (Random.Range(0, 10) > 5)
            {
                thetext.text = RandomName();
            }
            
        }


    }

    public string RandomName()
    {
        string name = "Simpl";

        // Integer Random.Range excludes its upper bound, so 1 to 4 pieces follow Simpl and 3 to 9
        // pieces follow Ge.
        int letterNumber = Random.Range(1, 5);

        // For two pieces s and Y, the name becomes SimplsY, and the next step makes it SimplsY Ge.
        for (; letterNumber > 0; letterNumber--)
        {
            name += RandomLetter();
        }

        name += " Ge";

        int GeNumber = Random.Range(3, 10);

        for (; GeNumber > 0; GeNumber--)
        {
            name += RandomLetter();
        }

        // exeORwat picks one suffix branch below, and several values give the same text; for
        // example, 3 appends three dashes.
        int exeORwat = Random.Range(1, 15);


        if (exeORwat == 1)
        {
            name += ".EXE";
        }
        else if (exeORwat == 2)
        {
            name += ".ERROR";
        }
        else if (exeORwat == 3)
        {
            name += "---";
        }
        else if (exeORwat == 4)
        {
            name += "ERRROR";
        }
        else if (exeORwat == 5)
        {
            name += "ERROOR";
        }
        else if (exeORwat == 6)
        {
            name += "EEEEROR";
        }
        else if (exeORwat == 7)
        {
            name += "ERROR";
        }
        else if (exeORwat == 8)
        {
            name += "ERERORRR";
        }
        else if (exeORwat == 9)
        {
            name += "ERREOER";
        }
        else if (exeORwat == 10)
        {
            name += "ExE";
        }
        else if (exeORwat == 11)
        {
            name += "ERROR";
        }
        else if (exeORwat == 12)
        {
            name += ".EXE";
        }
        else if (exeORwat == 13)
        {
            name += "EXeeee";
        }
        else if (exeORwat == 14)
        {
            name += "ERROR";
        }
        else if (exeORwat == 15)
        {
            name += "ERROR";
        }



        return name;
    }


    public string RandomLetter()
    {
        // Each call returns one piece, which can be a single character or a whole word. Random
        // values 0 and 16 match no branch, so those calls return the default JK.
        string letter = "JK";


        int random = Random.Range(0, 20);

        if (random == 1)
        {
            letter = "%";
        }
        else if (random == 2)
        {
            letter = "5";
        }
        else if (random == 3)
        {
            letter = "}";
        }
        else if (random == 4)
        {
            letter = "^";
        }
        else if (random == 5)
        {
            letter = "s";
        }
        else if (random == 6)
        {
            letter = "Heros Never Die";
        }
        else if (random == 7)
        {
            letter = "r";
        }
        else if (random == 8)
        {
            letter = "h";
        }
        else if (random == 9)
        {
            letter = "Y";
        }
        else if (random == 10)
        {
            letter = "&";
        }
        else if (random == 11)
        {
            letter = "*";
        }
        else if (random == 12)
        {
            letter = "----";
        }
        else if (random == 13)
        {
            letter = "ERROR";
        }
        else if (random == 14)
        {
            letter = ".EXE";
        }
        else if (random == 15)
        {
            letter = "DieDieDie";
        }
        else if (random == 17)
        {
            letter = "@";
        }
        else if (random == 18)
        {
            letter = "ORRDER";
        }
        else if (random == 19)
        {
            letter = "+";
        }
        else if (random == 20)
        {
            letter = "66";
        }


        return letter;
    }
}
