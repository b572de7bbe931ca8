/*
 * Each call to ChangeMessage shows a random, not yet shown entry from the first nine messages and
 * marks it as used. Once all nine have been shown, later calls alternate between messages[10] and
 * messages[11].
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageManagerScript : MonoBehaviour
{
    [SerializeField]
    string[] messages;
    [SerializeField]
    Text messageBox;
    /// <summary>
    /// Holds one flag per message slot, set to 1 once that message is shown.
    /// </summary>
    int[] usedMessages;
    int currentMessage;
    int countEm = 0;
    bool switcheroo = false;

    // Start is called before the first frame update
    void Start()
    {
        switcheroo = false;
        countEm = 0;
        usedMessages = new int[10];
        int j = 0;

        foreach (int i in usedMessages)
        {
            usedMessages[j] = 0;
            j++;
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ChangeMessage()
    {
        countEm = 0;
        foreach (int i in usedMessages)
        {
            if (i == 1)
            {
                countEm++;
            }
        }
        if (countEm == 9)
        {
            if (switcheroo)
            {
                messageBox.text = messages[11];
                switcheroo = false;
            }
            else
            {
                messageBox.text = messages[10];
                switcheroo = true;
            }
        }

        else
        {
            // Random.Range with int arguments excludes the upper bound, so draws fall in 0..8. The
            // loop redraws until it lands on an unused slot, and at least one exists while fewer
            // than nine are marked.
            currentMessage = Random.Range(0, 9);

            while (usedMessages[currentMessage] == 1)
            {
                currentMessage = Random.Range(0, 9);
            }
            messageBox.text = messages[currentMessage];
            usedMessages[currentMessage] = 1;
        }
    }
}
