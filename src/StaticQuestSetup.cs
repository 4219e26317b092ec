/*
 * Settings form for the plate puzzles. Start fills the fields from the dynamic or static puzzle's
 * shared values, chosen by dynamic; SetupStatic and SetupDynamic parse the fields back and set
 * that puzzle's setup flag, which its StartPuzzle applies.
 */
using UnityEngine;
using UnityEngine.UI;

public class StaticQuestSetup : MonoBehaviour
{
    public InputField count;
    public InputField time;
    public bool dynamic;

    void Start()
    {
        if (dynamic)
        {
            count.text = PlateConnectDynamic.pairsCount.ToString();
            time.text = PlateConnectDynamic.turnDuration.ToString();
        }
        else
        {
            count.text = PlateConnectStatic.pairsCount.ToString();
            time.text = PlateConnectStatic.delay.ToString();
        }
    }

    public void SetupStatic()
    {
        PlateConnectStatic.setup = true;
        // Convert throws FormatException on text that is not a number, after setup is already
        // true.
        PlateConnectStatic.delay = (float)System.Convert.ToDouble(time.text);
        PlateConnectStatic.pairsCount = System.Convert.ToInt32(count.text);
    }
    public void SetupDynamic()
    {
        PlateConnectDynamic.setup = true;
        PlateConnectDynamic.turnDuration = (float)System.Convert.ToDouble(time.text);
        PlateConnectDynamic.pairsCount = System.Convert.ToInt32(count.text);
    }
}
