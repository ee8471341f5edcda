/*
 * Connects the desk UI to a Fungus flowchart. Closing the notes hides the background and all six
 * notes, then runs the block "Activate Points". CheckPW copies the input field's text into
 * tmp_password and runs "Password Check". ToggleBtn writes a toggle's state into a boolean
 * flowchart variable.
 */
using UnityEngine;
using UnityEngine.UI;
using Fungus;

public class LukeDeskScript : MonoBehaviour
{
    public GameObject bg;
    public GameObject note1;
    public GameObject note2;
    public GameObject note3;
    public GameObject note4;
    public GameObject note5;
    public GameObject note6;

    public GameObject ComputerPassword;

    public Flowchart LukeDeskFlowChart;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CloseNote()
    {
        Debug.Log("Close Note");
        bg.SetActive(false);
        note1.SetActive(false);
        note2.SetActive(false);
        note3.SetActive(false);
        note4.SetActive(false);
        note5.SetActive(false);
        note6.SetActive(false);
        LukeDeskFlowChart.ExecuteBlock("Activate Points");
    }

    public void CheckPW()
    {
        string pw = ComputerPassword.GetComponent<InputField>().text;
        // The variable is set before the block runs, so the block sees the current input.
        LukeDeskFlowChart.SetStringVariable("tmp_password", pw);
        LukeDeskFlowChart.ExecuteBlock("Password Check");
    }

    public void ToggleBtn(GameObject btn)
    {
        // The toggle's parent name picks the variable: "ListCoffee" sets ListCoffee, and any other
        // parent sets ListCatTower.
        string cbName = btn.transform.parent.name;
        bool value = btn.GetComponent<Toggle>().isOn;

        if (cbName == "ListCoffee")
        {
            LukeDeskFlowChart.SetBooleanVariable("ListCoffee", value);
        }
        else
        {
            LukeDeskFlowChart.SetBooleanVariable("ListCatTower", value);

        }

    }
}
