using UnityEngine;

public class UIController : MonoBehaviour {


    /// <summary>
    /// The four display flags only ever go from false to true, so each caption plays once, in
    /// order: story 1, story 2, instruction 1, instruction 2.
    /// </summary>
    bool displayedStory1;

    bool displayedStory2;

    bool displayedInstructions1;

    bool displayedInstructions2;

    bool displayingFoundFuseText;

    bool displayingTimeToLeaveText;

    public int foundFuses;

    //time in secondes the story text is displayed for
    public float story1TextTime = 5.0f;
    public float story2TextTime = 5.0f;

    //time in secondes the instruction text is displayed for
    public float instruction1TextTime = 5.0f;
    public float instruction2TextTime = 5.0f;

    //time in seconds the found fuse text is displayed for
    public float foundFuseTextTime = 3.0f;

    //time in seconds the need to leave text is displayed for
    public float needToLeaveTextTime = 3.0f;

    //counters to keep track of the timers: the intro captions, the found fuse text and the need to leave text
    float counter, fuseCounter, leaveCounter;

    //the text to be displayed
    public GameObject StoryText1;
    public GameObject StoryText2;
    public GameObject FoundFuseText;
    public GameObject InstructionText1;
    public GameObject InstructionText2;
    public GameObject TimeToLeave;

    //use this for initialization
    void Start()
    {
    }

    //update is called once per frame
    void Update()
    {
        //update the counter
        counter += Time.deltaTime;
        fuseCounter += Time.deltaTime;
        leaveCounter += Time.deltaTime;

        //active the first story text if we havent displayed it yet
        if (!displayedStory1)
        {
            StoryText1.SetActive(true);
            //check if we have displayed the text long enough
            if (counter > story1TextTime)
            {
                //set the variables
                displayedStory1 = true;
                // Resetting here makes the next caption time from zero. With the 5-second
                // defaults, the whole sequence takes about 20 seconds.
                counter = 0;
            }
        }
        //else if we have displayed the first story text, turn it off
        else
        {
            // This runs every frame after story 1 ends, because this caption is hidden in the else
            // branch and not at its timeout.
            StoryText1.SetActive(false);
        }

        //active the second story text after the first is displayed
        if (displayedStory1 && !displayedStory2)
        {
            StoryText2.SetActive(true);
            //check if we have displayed the text long enough
            if (counter > story2TextTime)
            {
                //set the variables
                displayedStory2 = true;
                counter = 0;
                StoryText2.SetActive(false);
            }
        }

        //active the first instruction text if we havent displayed it yet
        if (displayedStory1 && displayedStory2 && !displayedInstructions1)
        {
            InstructionText1.SetActive(true);
            //check if we have displayed the text long enough
            if (counter > instruction1TextTime)
            {
                //set the variables
                displayedInstructions1 = true;
                counter = 0;
                InstructionText1.SetActive(false);
            }
        }

        //active the second instruction text after the first is displayed
        if (displayedStory1 && displayedStory2 && displayedInstructions1 && !displayedInstructions2)
        {
            InstructionText2.SetActive(true);
            //check if we have displayed the text long enough
            if (counter > instruction2TextTime)
            {
                //set the variables
                displayedInstructions2 = true;
                counter = 0;
                InstructionText2.SetActive(false);
            }
        }

        //if we are displaying the found fused text
        if (displayingFoundFuseText)
        {
            //activate the text
            FoundFuseText.SetActive(true);

            //check if we have displayed the text long enough
            if(fuseCounter > foundFuseTextTime)
            {
                //set that we are done
                displayingFoundFuseText = false;
            }
        }
        //deactive the text if its already been displayed
        else FoundFuseText.SetActive(false);

        //if we are displaying the time to leave
        if (displayingTimeToLeaveText)
        {
            //activate the text
            TimeToLeave.SetActive(true);

            //check if we have displayed the text long enough
            if (leaveCounter > needToLeaveTextTime)
            {
                //set that we are done
                displayingTimeToLeaveText = false;
            }
        }
        //deactive the text if its already been displayed
        else TimeToLeave.SetActive(false);
    }

    //funciton called when the player finds a fuse
    public void foundFuse()
    {
        // foundFuses is only read here, so the caller must update it before calling. The total of
        // 2 is fixed in the text.
        FoundFuseText.GetComponent<TextMesh>().text = "Found Fuse (" + foundFuses + "/2)";
        displayingFoundFuseText = true;
        fuseCounter = 0;
    }

    //function called when the player is taking too long
    public void timeToLeave()
    {
        displayingTimeToLeaveText = true;
        leaveCounter = 0;
    }
}
