/*
 * Shows one stage button in a level list and keeps its "Selected" animator flag in step with the
 * stage stored in the user's world data. Select clears the flag on every sibling, sets its own and
 * then stores its stageId. Update re-derives the flag each frame from that stored stage, so the
 * stored value decides the highlight. SetUp must run first to give the button its stageId and
 * locked look.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelLevel : MonoBehaviour
{
    [Header("SCRIPTABLES")]
    [SerializeField]
    ScriptableUser scriptableUser;

    [Header("UI")]
    [SerializeField]
    Button buttonWorld;
    [SerializeField]
    GameObject lockIcon;
    [SerializeField]
    Text textNumber;

    [SerializeField]
    public string stageId;

    int stars;

    // Update is called once per frame
    void Update()
    {
        // Polling every frame means a selection changed elsewhere in the world data also shows up
        // here, without any event.
        CheckSelected();
    }

    void CheckSelected()
    {
        Animator selectedAnimator = GetComponent<Animator>();

        if (selectedAnimator)
        {
            // Only the one panel whose stageId matches the stored stage stays highlighted; every
            // other panel is switched off.
            if (scriptableUser.WorldData.SelectedStage != stageId)
                selectedAnimator.SetBool("Selected", false);
            else
                selectedAnimator.SetBool("Selected", true);
        }
    }

    public void Select()
    {
        Debug.Log("SelectWorld");
        //deselect all the levels
        PanelLevel[] levels = transform.parent.GetComponentsInChildren<PanelLevel>(true);

        foreach (PanelLevel level in levels)
        {
            Animator levelAnimator = level.GetComponent<Animator>();
            if (levelAnimator)
            {
                if (levelAnimator.GetBool("Selected"))
                {
                    levelAnimator.SetBool("Selected", false);
                }
            }
        }
        //Select the current one
        Animator selectedAnimator = GetComponent<Animator>();
        if (selectedAnimator)
        {
            selectedAnimator.SetBool("Selected", true);
        }


        //set the selected level
        scriptableUser.WorldData.SelectedStage = stageId;
    }

    public void SetUp(bool locked, bool selected, int stars, string stageid, int number)
    {
        Animator LevelAnimator = GetComponent<Animator>();

        buttonWorld.interactable = !locked;
        stageId = stageid;
        textNumber.text = number.ToString();
        // A locked stage shows the lock icon instead of its number, and its button cannot be
        // clicked.
        lockIcon.gameObject.SetActive(locked);
        textNumber.gameObject.SetActive(!locked);
        if (LevelAnimator)
        {
            LevelAnimator.SetBool("Locked", locked);
            LevelAnimator.SetBool("Selected", selected);
        }
    }
}
