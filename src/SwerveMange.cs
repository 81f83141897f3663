/*
 * Switches the swerve state of whatever drives into this trigger, telling the player's CarControl
 * and CenterFPU, a monster's MonsterControl, or a boss's BossControl. IsEnter picks whether the
 * trigger starts or ends a swerve, and type limits which kind of object a starting trigger
 * affects.
 */
using UnityEngine;

public class SwerveMange : MonoBehaviour
{
    public bool IsEnter;
    public enum Type_Swerve
    {
        Monster,
        Player
    }
    public Type_Swerve type;
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // A starting trigger acts on the player only when its type is Player; an ending
            // trigger (IsEnter false) clears the state for the car and CenterFPU whatever its
            // type.
            if (IsEnter)
            {
                if (type == Type_Swerve.Player)
                {
                    other.GetComponent<CarControl>().SwerveStateUpdate(IsEnter);
                    CenterFPU.Getinstance.SwerveStateUpdate(IsEnter);
                }
            }
            else
            {
                other.GetComponent<CarControl>().SwerveStateUpdate(IsEnter);
                CenterFPU.Getinstance.SwerveStateUpdate(IsEnter);
            }
        }
        else if (other.tag == "Enemy")
        {
            // Likewise only a Monster-type trigger starts a monster's swerve.
            if (!IsEnter || type == Type_Swerve.Monster)
                other.GetComponent<MonsterControl>().SwerveState(IsEnter);
        }
		else if(other.tag == "Boss")
		{
			// Bosses are never put into a swerve here, only taken out of one.
			if(!IsEnter)
				other.GetComponent<BossControl>().StopSwerve();
		}
    }
}
