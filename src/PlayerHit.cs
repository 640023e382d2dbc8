/*
 * Handles pickups, hazards, checkpoints, damage and respawn for one player, writing into
 * PlayerManager's static per-player lists at index playerNumber. OnTriggerStay matches touched
 * objects by lowercased name, or by tag for keys, and PlayerControlTwo's collision handling also
 * calls OnHurt. Health tops out at 2: a hit at 2 drops it to 1 and starts a blinking spell during
 * which further hits are ignored, and a hit below 2 calls OnDie. OnDie empties the player's slot
 * so that ReSpawn can later place the player beside a living one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerHit : MonoBehaviour {

    public AudioClip coinSound;
    public AudioClip diamondSound;
    public AudioClip tanzaniteSound;
    public AudioClip heartSound;
    public AudioClip lanternSound;
    public AudioClip dieSound;
    public AudioClip keySound;

    public Object flare;

    private int playerNumber;
    public string lobbyName = "Lobby";

    private int soundVolume = 1;
    private int score;
    private bool goods;
    private bool crystal;

    private bool hurt;
    private float hurtCounter;

    private bool menu;
    private int selection;

    public bool dead;

    /// <summary>
    /// Runs on each physics step of the overlap. A name must equal the listed word after
    /// lowercasing, so an object named Coin2 counts for nothing. Coins add 1, diamonds 10 and
    /// rubies 25.
    /// </summary>
    void OnTriggerStay(Collider col) {
        if (col.gameObject.name.ToLower().Equals("coin")) {
            Destroy(col.gameObject);
            PlayerManager.playerScores[playerNumber]++;
            AudioSource.PlayClipAtPoint(coinSound, 
                        this.transform.position, soundVolume);
            Object.Instantiate(flare, 
                        col.transform.position, new Quaternion(0f, 0f, 0f, 0f));
        }
        if (col.gameObject.name.ToLower().Equals("diamond")) {
            Destroy(col.gameObject);
            PlayerManager.playerScores[playerNumber] += 10;
            AudioSource.PlayClipAtPoint(diamondSound, 
                        this.transform.position, soundVolume);
            Object.Instantiate(flare, 
                        col.transform.position, new Quaternion(0f, 0f, 0f, 0f));
        }

        if (col.gameObject.name.ToLower().Equals("ruby")) {
            Destroy(col.gameObject);
            PlayerManager.playerScores[playerNumber] += 25;
            AudioSource.PlayClipAtPoint(tanzaniteSound, 
                        this.transform.position, soundVolume);
            Object.Instantiate(flare, 
                        col.transform.position, new Quaternion(0f, 0f, 0f, 0f));
        }

        if (col.gameObject.name.ToLower().Equals("lantern")) {
            Destroy(col.gameObject);
            PlayerManager.lantern = true;
            AudioSource.PlayClipAtPoint(lanternSound, 
                        this.transform.position, soundVolume);
            Object.Instantiate(flare, 
                        col.transform.position, new Quaternion(0f, 0f, 0f, 0f));
        }
        if (col.gameObject.name.ToLower().Equals("heart")) {
            Destroy(col.gameObject);
            // A heart is used up even at full health; health stops at 2.
            if (PlayerManager.playerHealth[playerNumber] < 2) 
                PlayerManager.playerHealth[playerNumber]++;
            AudioSource.PlayClipAtPoint(heartSound, 
                        this.transform.position, soundVolume);
        }

        if (col.gameObject.name.ToLower().Equals("die")) 
            OnDie();

        // Hurts on every step inside, but the hurt flag lets only one hit through per blinking
        // spell.
        if (col.gameObject.name.ToLower().Equals("darknessone")) 
            OnHurt(col.transform.position);

        if (col.gameObject.name.ToLower().Equals("target")) {
            // The totals take a copy of the scores, so a death returns each score to its value here.
            PlayerManager.totalPlayerScores = new List<int>(PlayerManager.playerScores); //Update the score count
            if (!PlayerManager.inLobby) { //If level is not in lobby

                // The checkpoint is not destroyed, so it is saved again on each step the player
                // stays inside it.
                PlayerManager.spawnPoint = col.transform.position; //Set new spawn point
                PlayerManager.GotoPosition(col.transform.position); //Go to that position

            }
            else  {
                PlayerManager.lobbySpawnPoint = col.transform.position;
            }

        }

        if (col.gameObject.name.ToLower().Equals("crystal")) {
            Destroy(col.gameObject);
            
            PlayerManager.OnLevelComplete();
        }

        if(col.gameObject.tag.Equals("Key")){
            Destroy(col.gameObject);
            PlayerManager.keys++;
            AudioSource.PlayClipAtPoint(keySound, 
                        this.transform.position, soundVolume);
            Object.Instantiate(flare, 
                        col.transform.position, new Quaternion(0f, 0f, 0f, 0f));
        }

    }


    /// <summary>
    /// For example, health 2 falls to 1 and the player blinks; the next hit after the blink finds 1
    /// and kills.
    /// </summary>
    public void OnHurt(Vector3 enemyPosition) {
        
        if (!hurt) {
            if (PlayerManager.playerHealth[playerNumber] >= 2) {
                PlayerManager.playerHealth[playerNumber]--;
                hurt = true;
                StartCoroutine(Hurt());
            }
            else {
                OnDie();
            }
        }
    }

    IEnumerator Hurt() {
        Renderer r = GetComponentInChildren<Renderer>();

        // Ten toggles 0.2 s apart give about 2 s of blinking and of ignored hits; the renderer is
        // forced visible at the end.
        for( int i = 0; i < 10; i++) {
            if (r.enabled) {
                r.enabled = false;
            }
            else if (!r.enabled) {
                r.enabled = true;
            }
            yield return new WaitForSeconds(0.2f);
        }
        r.enabled = true;
        hurt = false;
        yield return null;
    }


    void OnDie() {
        if (dead) 
            return;

        dead = true;
        PlayerManager.playerHealth[playerNumber] = 0;
        // Emptying the slot makes OnThrow skip this player and leaves ReSpawn to pick among the
        // others.
        PlayerManager.createdPlayers[playerNumber] = null;
        PlayerManager.UpdateAlivePlayers();
        StartCoroutine(ReSpawn());
    }

    IEnumerator ReSpawn() {
        yield return new WaitForSeconds(2f);

        // This player's own slot is null, so the first non-null entry is another living player,
        // and the body reappears 1 unit right and 3 units up from it. If no one is alive, the loop
        // finds nothing and the player stays dead.
        foreach (GameObject p in PlayerManager.createdPlayers) {
            if (p != null) {

                transform.position = p.transform.position + new Vector3(1, 3, 0);
                PlayerManager.createdPlayers[playerNumber] = gameObject;
                PlayerManager.playerHealth[playerNumber] = 2;
                gameObject.BroadcastMessage("StopVelocity");

                dead = false;
                PlayerManager.UpdateAlivePlayers();
                break;
            }
        }
        
    }

    public void Init(int playerNum) {
        playerNumber = playerNum;
    }


}
