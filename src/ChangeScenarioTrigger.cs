using UnityEngine;

/// <summary>
/// A door of a room: the Player entering it moves the level to room newScenari, at its entrance
/// named by where.
/// </summary>
public class ChangeScenarioTrigger : MonoBehaviour
{
    public string direction;
    public int newScenari;
    public string where;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            switch (HeiManager.levelName)
            {
                case "Mar":
                    MarManager.managerLevel.ChangeScenario(direction, newScenari, where);
                    break;
                case "Cel":
                    CelManager.managerLevel.ChangeScenario(direction, newScenari, where);
                    break;
                case "Bar":
                    BarManager.managerLevel.ChangeScenario(direction, newScenari, where);
                    break;
                case "Fab":
                    FabManager.managerLevel.ChangeScenario(direction, newScenari, where);
                    break;
            }
        }
    }
}
