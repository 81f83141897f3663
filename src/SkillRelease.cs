using UnityEngine;

/// <summary>
/// The final skill's show. StartSkill puts skillprefab (its animation with AnimFinish and its own
/// camera) at the skill's place and hands back that camera; SkillFinish takes it away. The place is
/// the world's origin, where CarControl.PostionInZero puts the car for the skill, unless
/// SetSkillPostion gave another.
/// </summary>
public class SkillRelease : MonoBehaviour {
    public GameObject skillprefab;
    private GameObject skill;
    private Vector3 skillpostion;

    public Transform StartSkill()
    {
        skill = Instantiate(skillprefab);
        skill.transform.position = skillpostion;
        skill.SetActive(true);
        return skill.GetComponentInChildren<Camera>().transform;
    }

    public void SkillFinish()
    {
        Destroy(skill);
    }

    public void SetSkillPostion(Vector3 p)
    {
        skillpostion = p;
    }
}
