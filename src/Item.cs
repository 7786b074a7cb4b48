/*
 * Pickup that applies an effect to the player by id on touch, then recycles itself. Ids 0 and 4
 * spin while enabled, and while the player's magnet countdown runs, items within 1 unit are pulled
 * toward it each physics step. Ids 2, 5, 6, 8 and 9 also start a timed effect: they set the
 * plane's matching countdown flag and start time and show the UI countdown.
 */
using UnityEngine;
using DG.Tweening;

public class Item : MonoBehaviour
{
    public int id;
    public LayerMask layerPlayer;

    public Sprite[] coin;

    void OnEnable()
    {
        if(id == 0 || id == 4) {
            // Adds 360 degrees on z every second, looping forever.
            transform.DORotate(new Vector3(0, 0, 360), 1, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetLoops(-1);
        }
    }

    void OnDisable() {
        // Kills tweens on this transform, so the endless spin does not continue after the item is
        // disabled.
        transform.DOKill();
    }

    void FixedUpdate()
    {
        // The found collider's PlaneController is read, so only objects carrying one should sit on
        // layerPlayer.
        Collider2D collider = Physics2D.OverlapCircle(transform.position, 1, layerPlayer);

        if (collider != null && collider.GetComponent<PlaneController>().isMagnetCountDown) {
            // Lerp factor is 10/distance times deltaTime: at 0.5 units and 0.02 s it moves 40% of
            // the gap; at 0.2 units or closer the factor reaches 1 and the item snaps onto the
            // player.
            transform.position = Vector2.Lerp(transform.position, collider.transform.position, 10 / Vector3.Distance(transform.position, collider.transform.position) * Time.deltaTime);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals("Player")) {
            switch (id)
            {
                case 0:
                    {
                        // Small coin worth 10; id 4 gives 200.
                        PlaneController.Instance.AddCoin(10);
                        break;
                    }
                case 1:
                    {
                        PlaneController.Instance.AddHP();
                        break;
                    }
                case 2:
                    {
                        PlaneController.Instance.AddShield();
                        PlaneController.Instance.isShieldCountDown = true;
                        PlaneController.Instance.ShieldstartTime = Time.time;
                        UIManager.Instance.ActiveCountDownShield(1);
                        break;
                    }
                case 3:
                    {
                        PlaneController.Instance.AddUpLvItem();
                        break;
                    }
                case 4:
                    {
                        PlaneController.Instance.AddCoin(200);
                        break;
                    }
                case 5:
                    {
                        PlaneController.Instance.AddAimItem();
                        PlaneController.Instance.isAimCountDown = true;
                        PlaneController.Instance.AimstartTime = Time.time;
                        UIManager.Instance.ActiveCountDownAim(1);
                        break;
                    }
                case 6:
                    {
                        PlaneController.Instance.AddSpreadBulletItem();
                        PlaneController.Instance.isSpreadCountDown = true;
                        PlaneController.Instance.SpreadstartTime = Time.time;
                        UIManager.Instance.ActiveCountDownSpread(1);
                        break;
                    }
                case 7:
                    {
                        PlaneController.Instance.AddBoom();
                        break;
                    }
                case 8:
                    {
                        PlaneController.Instance.isLaserCountDown = true;
                        PlaneController.Instance.LaserstartTime = Time.time;
                        PlaneController.Instance.AddLaser();
                        UIManager.Instance.ActiveCountDownLaser(1);
                        break;
                    }
                case 9:
                    {
                        // Magnet has no Add call; setting the flag is what enables the pull in
                        // FixedUpdate.
                        PlaneController.Instance.isMagnetCountDown = true;
                        PlaneController.Instance.MagnetstartTime = Time.time;
						UIManager.Instance.ActiveCountDownMagnet(1);
						break;
                    }
            }
            // Recycled for any id, including ones no case handles.
            DestroyItem();
        }
    }

    public void DestroyItem() {
        this.gameObject.Recycle();
    }
}
