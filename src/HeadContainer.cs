using UnityEngine;

/// <summary>
/// The hipster's head: the look variants and the target markers. Baks, Musrashes and Breds are laid
/// out as the controller's BaksGUI: one parent per color, a child per style.
/// </summary>
public class HeadContainer : MonoBehaviour
{
    public Transform PointDefault;

    public Transform targetBak1;
    public Transform targetBak2;
    public Transform targetMusr;
    public Transform targetBred;

    public Transform glasses;
    public Transform haires;
    public Transform skins;
    public Transform[] Baks;
    public Transform[] Musrashes;
    public Transform[] Breds;

    public void RandomGlasses()
    {
        ShowOnly(glasses, Random.Range(0, glasses.childCount));
    }

    public void RandomHaires(int col)
    {
        ShowOnly(haires, col);
    }

    public void RandomSkins(int col)
    {
        ShowOnly(skins, col);
    }

    public void CreateBaks(int color, int index)
    {
        Create(Baks, color, index);
        GameController.Instance.colorBakActive = color;
        GameController.Instance.indexBakActive = index;
    }

    public void CreateMusrashes(int color, int index)
    {
        Create(Musrashes, color, index);
        GameController.Instance.colorMusrashesActive = color;
        GameController.Instance.indexMusrashesActive = index;
    }

    public void CreateBreds(int color, int index)
    {
        Create(Breds, color, index);
        GameController.Instance.colorBredsActive = color;
        GameController.Instance.indexBredsActive = index;
    }

    /// <summary>
    /// Shows only the parent of that color and, under it, only the child of that style.
    /// </summary>
    private void Create(Transform[] variants, int color, int index)
    {
        for (int i = 0; i < variants.Length; i++)
        {
            variants[i].gameObject.SetActive(i == color);
        }

        ShowOnly(variants[color], index);
    }

    private void ShowOnly(Transform parent, int index)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            parent.GetChild(i).gameObject.SetActive(i == index);
        }
    }
}
