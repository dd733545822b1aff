/*
 * Drives four coloured lanterns in the game UI. ShowBottles turns on the lanterns that
 * BGameManager enables, and PopLanternFill sends a particle into a lantern. UseBottle spends a
 * full lantern: CheckValid gates it, and a bit in EffectID records it. UseBottleInside then runs a
 * timed sequence that drains the water through Reset, replaces the loaded bubble through
 * GameplayController and may show a tutorial. DrainLanterns plays the drain with an explosion for
 * every enabled lantern at once. Colour numbering differs by path: UseBottle takes 1 red, 2 blue,
 * 3 green, 4 yellow, while GetParticle takes 0 blue, 1 red, 2 yellow, 3 green.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;

public class Bottle : MonoBehaviour {
    
    
    /// <summary>
    /// Each group below holds one reference per colour, and the methods pick the member that
    /// matches the colour they handle.
    /// </summary>
    public GameObject bottleRed;
    public GameObject bottleBlue;
    public GameObject bottleGreen;
    public GameObject bottleYellow;

    public Animation redAnim;
    public Animation blueAnim;
    public Animation greenAnim;
    public Animation yellowAnim;

    /// <summary>
    /// The fillAmount of these images is the lantern's fill level; UseBottle treats 0.999 or more
    /// as full, and Reset drains it to 0.
    /// </summary>
    public Image redWater;
    public Image blueWater;
    public Image greenWater;
    public Image yellowWater;

    public GameObject redEffect;
    public GameObject blueEffect;
    public GameObject greenEffect;
    public GameObject yellowEffect;
    public GameObject lastEffect;

    public GameObject ParticleRed;
    public GameObject ParticleBlue;
    public GameObject ParticleYellow;
    public GameObject ParticleGreen;

    public RectTransform redLight;
    public RectTransform blueLight;
    public RectTransform greenLight;
    public RectTransform yellowLight;

    public GameObject RedDrainExplosion;
    public GameObject BlueDrainExplosion;
    public GameObject GreenDrainExplosion;
    public GameObject YellowDrainExplosion;

    /// <summary>
    /// lastLevel and isShowed are static, so all Bottle instances share them; UseBottleInside reads
    /// both to decide on the full-lantern tutorial, but this class never writes them.
    /// </summary>
    public static int lastLevel = 0;

    public GameplayController gamePlayController;
    public BoosterManager booster;
    public Image BoosterIcon;

    public GameObject Red_Effect;
    public GameObject Blue_Effect;
    public GameObject Green_Effect;
    public GameObject Yellow_Effect;

    /// <summary>
    /// Bit set of colours already spent: red adds 1, blue 2, green 4, yellow 8. CheckValid refuses
    /// a colour whose bit is set, so each addition lands on a clear bit and acts like a bitwise OR.
    /// For example, spending red then green gives 5.
    /// </summary>
    public int EffectID;
    public static bool isShowed=false;
    private GameObject OldTargetTrail;

    /// <summary>
    /// Enables a lantern only when its BGameManager fill is positive: bombFill maps to red,
    /// fireFill to yellow, snakeFill to green and horzFill to blue. Lanterns that are already
    /// active stay on.
    /// </summary>
    public void ShowBottles()//bbmanager fill lantern
    {
        BGameManager bg = BGameManager.currentInstance;
     
        if (bg.bombFill > 0)
        {
            bottleRed.SetActive(true);

        }
        if (bg.fireFill > 0)
        {
            bottleYellow.SetActive(true);

        }
        if (bg.snakeFill > 0)
        {
            bottleGreen.SetActive(true);

        }
        if (bg.horzFill > 0)
        {

            bottleBlue.SetActive(true);

        }
    }

    public void AppearBottles()//bbmanager fill lantern
    {
        BGameManager bg = BGameManager.currentInstance;

        if (bg.bombFill > 0)
        {
          

        }
        if (bg.fireFill > 0)
        {
           

        }
        if (bg.snakeFill > 0)
        {
            

        }
        if (bg.horzFill > 0)
        {

            
        }
        
    }

    /// <summary>
    /// Spends the lantern for type (1 red, 2 blue, 3 green, 4 yellow). Nothing happens after a win,
    /// when out of moves, or while a shot is in progress.
    /// </summary>
    public void UseBottle(int type)
    {
        if (gamePlayController.State == Enums.GameState.win || gamePlayController.State == Enums.GameState.OutOfMove || gamePlayController.isShooting)
            return;

        // The highlight effect is hidden before the fill check, so a tap hides it even when the
        // lantern is not full or is already spent.
        switch (type) {
            case 1:
                Red_Effect.SetActive(false);
                break;
            case 2:
                Blue_Effect.SetActive(false);
                break;
            case 3:
                Green_Effect.SetActive(false);
                break;
            case 4:
                Yellow_Effect.SetActive(false);
                break;
        }
        switch (type)
        {
            case 1: //red
                if (redWater.fillAmount >= 0.999f)
                {
                    if (CheckValid(1))
                    {
                     
                        
                        redEffect.transform.position = bottleRed.transform.position;
                        // The coroutine later passes ID 5 for red (6 blue, 7 green, 8 yellow) to
                        // UpdateLoadedBubble. BoosterManager is told the loaded bubble and the
                        // colour right away, and the state changes before the coroutine's first
                        // wait.
                        StartCoroutine(UseBottleInside(redEffect, 5, redAnim, redLight, redWater, ParticleRed, "RedDeactive"));
                        booster.UpdateColor(gamePlayController._loadedBubble.ID, gamePlayController._loadedBubble.ShowingPart.name, 1);
                        gamePlayController.State = Enums.GameState.betweenBubbleDestroy;
                        EffectID += 1;
                    }
                }

                break;
            case 2: //blue
                if (blueWater.fillAmount >= 0.999f)
                {
                    if (CheckValid(2))
                    {
                        blueEffect.transform.position = bottleBlue.transform.position;
                        StartCoroutine(UseBottleInside(blueEffect, 6, blueAnim, blueLight, blueWater, ParticleBlue, "BlueDeactive"));
                        booster.UpdateColor(gamePlayController._loadedBubble.ID, gamePlayController._loadedBubble.ShowingPart.name, 2);
                        gamePlayController.State = Enums.GameState.betweenBubbleDestroy;
                        EffectID += 2;
                    }
                }

                break;
            case 3: //green
                if (greenWater.fillAmount >= 0.999f)
                {
                    if (CheckValid(3))
                    {
                        greenEffect.transform.position = bottleGreen.transform.position;
                        StartCoroutine(UseBottleInside(greenEffect, 7, greenAnim, greenLight, greenWater, ParticleGreen, "GreenDeactive"));
                        booster.UpdateColor(gamePlayController._loadedBubble.ID, gamePlayController._loadedBubble.ShowingPart.name, 3);
                        gamePlayController.State = Enums.GameState.betweenBubbleDestroy;
                        EffectID += 4;
                    }
                }

                break;
            case 4: //yellow
                if (yellowWater.fillAmount >= 0.999f)
                {
                    if (CheckValid(4))
                    {
                        yellowEffect.transform.position = bottleYellow.transform.position;
                        StartCoroutine(UseBottleInside(yellowEffect, 8, yellowAnim, yellowLight, yellowWater, ParticleYellow, "YellowDeactive"));
                        booster.UpdateColor(gamePlayController._loadedBubble.ID, gamePlayController._loadedBubble.ShowingPart.name, 4);
                        gamePlayController.State = Enums.GameState.betweenBubbleDestroy;
                        EffectID += 8;
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Timed spend sequence of about 2.8 s. The effect appears at the water, and after 0.45 s the
    /// particle and the deactivate clip start while Reset drains the water in parallel. After 1.3 s
    /// more, the loaded bubble is replaced using ID. After a further 1.05 s, all effects are hidden
    /// and bubble swapping is switched off.
    /// </summary>
    IEnumerator UseBottleInside(GameObject obj, int ID, Animation anim, RectTransform light, Image water, GameObject particle, string deactive)
    {
        obj.transform.position = water.gameObject.transform.position;
        obj.SetActive(true);
        yield return new WaitForSeconds(0.45f);
        particle.transform.position = water.gameObject.transform.position;
        particle.SetActive(true);
        anim.Play(deactive);
        StartCoroutine(Reset(water));
        yield return new WaitForSeconds(1.3f);
        lastEffect.SetActive(true);

        gamePlayController.UpdateLoadedBubble(ID);

        yield return new WaitForSeconds(1.05f);

        obj.SetActive(false);
        particle.SetActive(false);

        lastEffect.SetActive(false);
        gamePlayController.SetBubbleSwapping(false);
        // Counts down the tutorial's remaining lanterns. The full-lantern tutorial appears after
        // an extra 0.4 s, and only when that count is zero or less, isShowed is false and the
        // current level differs from lastLevel.
        TutorialController.instance.FillLantern--;
        if (lastLevel != GlobalData.GetCurrentLevel() && !isShowed && TutorialController.instance.FillLantern <= 0)
        {
            yield return new WaitForSeconds(0.4f);
            TutorialController.instance.ShowTutorial(GlobalData.GetCurrentLevel(), TutorialAppear.laternIsFull);
        }
    }

    /// <summary>
    /// Lowers the fill by 0.02 every 0.02 s, so a full lantern takes about 50 steps, at least one
    /// second. Image clamps fillAmount to 0..1, so the last step lands on 0 and ends the loop.
    /// </summary>
    IEnumerator Reset(Image water)
    {
        while (water.fillAmount > 0)
        {
            water.fillAmount -= 0.02f;
            yield return new WaitForSeconds(0.02f);
        }
    }

    /// <summary>
    /// Shows the pop at Pos, then after 0.3 s spawns a particle aimed at the lantern for ID. After
    /// 1.3 s more, GameplayController gets the lantern's status and the pop is hidden; the particle
    /// is destroyed half a second later.
    /// </summary>
    public IEnumerator PopLanternFill(int ID, Vector3 Pos, GameObject effect)
    {
        effect.SetActive(true);
        effect.transform.position = Pos;
        yield return new WaitForSeconds(0.3f);
        GameObject tempGO = GetParticle(ID, Pos);
        tempGO.SetActive(true);
        yield return new WaitForSeconds(1.3f);
     
        gamePlayController.UpdateBottleStatus(ID, true);
        effect.SetActive(false);
        Destroy(tempGO,0.5f);

    }

    /// <summary>
    /// Instantiates the colour's particle prefab from BubblePrefabManager at Pos and points its
    /// EffectSettings Target at the matching lantern. IDs other than 0 to 3 return null.
    /// </summary>
    GameObject GetParticle(int ID, Vector3 Pos)
    {
       GameObject tempGO = null;
        if (ID == 0)
        {
            tempGO = Instantiate(BubblePrefabManager._instance.BlueParticle, Pos, Quaternion.identity);
            EffectSettings ef = tempGO.GetComponent<EffectSettings>();
            ef.Target = bottleBlue;
        }
        else if (ID == 1)
        {
            tempGO = Instantiate(BubblePrefabManager._instance.RedParticle, Pos, Quaternion.identity);
            EffectSettings ef = tempGO.GetComponent<EffectSettings>();
            ef.Target = bottleRed;
        }
        else if (ID == 2)
        {
            tempGO = Instantiate(BubblePrefabManager._instance.YellowParticle, Pos, Quaternion.identity);
            EffectSettings ef = tempGO.GetComponent<EffectSettings>();
            ef.Target = bottleYellow;
        }
        else if (ID == 3)
        {
            tempGO = Instantiate(BubblePrefabManager._instance.GreenParticle, Pos, Quaternion.identity);
            EffectSettings ef = tempGO.GetComponent<EffectSettings>();
            ef.Target = bottleGreen;
        }
        

        return tempGO;
    }

    /// <summary>
    /// Uses the same fill-to-colour mapping as ShowBottles. Each lantern gets its own coroutine, so
    /// all of them drain at the same time.
    /// </summary>
    public void DrainLanterns()
    {
        BGameManager bg = BGameManager.currentInstance;
        if (bg.bombFill > 0)
        {
            StartCoroutine(DrainLantern(RedDrainExplosion, redAnim, redWater, "RedDeactive"));

        }
        if (bg.fireFill > 0)
        {
            StartCoroutine(DrainLantern(YellowDrainExplosion, yellowAnim, yellowWater, "YellowDeactive"));

        }
        if (bg.snakeFill > 0)
        {
            StartCoroutine(DrainLantern(GreenDrainExplosion, greenAnim, greenWater, "GreenDeactive"));

        }
        if (bg.horzFill > 0)
        {
            StartCoroutine(DrainLantern(BlueDrainExplosion, blueAnim, blueWater, "BlueDeactive"));

        }
    }

    /// <summary>
    /// The explosion is hidden after 1.5 s, while Reset keeps running on its own until the water is
    /// empty.
    /// </summary>
    IEnumerator DrainLantern(GameObject explosion, Animation anim, Image water, string deactive)
    {

        explosion.transform.position = water.transform.position;
        explosion.SetActive(true);
        anim.Play(deactive);
        StartCoroutine(Reset(water));
        yield return new WaitForSeconds(1.5f);
        explosion.SetActive(false);
    }

    /// <summary>
    /// Tests the colour's bit in EffectID and refuses every colour while the state is null_. The
    /// modulo keeps the bits at or below the colour's bit: for green, EffectID % 8 above 3 means
    /// the 4 bit is set. With EffectID 5 (red and green), blue gives 5 % 4 = 1 and is allowed,
    /// while green gives 5 % 8 = 5 and is refused.
    /// </summary>
    bool CheckValid(int type)
    {
        if (gamePlayController.State == Enums.GameState.null_)
            return false;
        if (type == 1 && EffectID % 2== 1)
            return false;
        if (type == 2 && EffectID >= 2 && EffectID % 4 > 1)
            return false;
        if (type == 3 && EffectID >= 4 && EffectID % 8 > 3)
            return false;
        // Yellow's bit is the highest one added, so any value of 8 or more means it is set.
        if (type == 4 && EffectID >= 8)
            return false;
        return true;
    }
}
