/*
 * Drives the character select screen and the dream collection cards through SceneTest's shared
 * scene. It presses buttons, steps frames, and asserts on UI objects, saved status and the host
 * log. OpenSelect, DragTo, Collect and Choose wrap the common flows: opening select, parking the
 * character row at an x offset, tapping a picture card until its choice panel shows, and picking a
 * choice until the share panel shows. Each test sets stars, language or saved picture states
 * before opening select, where the screens read them. The J14 theories build bare cards through
 * reflection, so one body checks two card scripts.
 */
using System;
using System.IO;
using System.Linq;
using GameStart;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CollectionTests : SceneTest
{
    Game_Status Status => scene.Save.game_Status;
    PictureControl Pictures => scene.Pictures;
    /// <summary>
    /// Children of the row in order, so index n is character n, whose box sits under the ray when
    /// the row's x is -300 times n.
    /// </summary>
    Transform Character(int number) => scene.CharacterRow.transform.GetChild(number);

    /// <summary>Opens the select screen and lets the row's first glide (from 774 back to character 0) end.</summary>
    void OpenSelect(int frames = 100)
    {
        Press(Ui.UI5Title_CharactorSelectButton);
        // The default 100 frames let the opening glide finish; tests that only read texts pass 3.
        Host.Step(frames);
    }

    /// <summary>Drags the row so that the character's box is under the ray, then lets go.</summary>
    void DragTo(float rowX)
    {
        // Three frames, each with a Moved touch at screen centre and the row forced to rowX after
        // it. For example, -300 picks character 1, -600 character 2 and -1200 character 4.
        for (int i = 0; i < 3; i++)
        {
            Host.Touch(TouchPhase.Moved, Scene.ScreenCenter);
            scene.CharacterRow.transform.localPosition = new Vector3(rowX, 0, 0);
            Host.Step();
        }
    }

    [Fact]
    public void J12_SelectOpensFromEachScreenAndClosesBackToIt()
    {
        OpenSelect();
        Assert.True(Ui.uI6SelectCharactorObj.activeSelf && !Ui.uI5_TitleObj.activeSelf);
        Assert.Contains("Umeng event CharactorUIOpen", Host.Log);
        Press(Ui.UI6Select_Close);
        Assert.True(Ui.uI5_TitleObj.activeSelf && !Ui.uI6SelectCharactorObj.activeSelf);

        // The second round starts from the clear screen with its particles, and closing select
        // must bring both back and play the continue animation with AniType 0.
        Ui.uI5_TitleObj.SetActive(false);
        Ui.UI9clear_Obj.SetActive(true);
        Ui.clearStageParticle.SetActive(true);
        OpenSelect();
        Assert.False(Ui.UI9clear_Obj.activeSelf || Ui.clearStageParticle.activeSelf || Ui.uI5_TitleObj.activeSelf);
        Press(Ui.UI6Select_Close);
        Assert.True(Ui.UI9clear_Obj.activeSelf && Ui.clearStageParticle.activeSelf && Ui.ui8_ui0_ContinueAniObj.activeSelf);
        Assert.Equal(0, Ui.UI8_ui0_ani.GetInteger("AniType"));

        // The third round starts from game over, where closing select plays the continue animation
        // with AniType 1 instead.
        Ui.UI9clear_Obj.SetActive(false);
        Ui.ui7_GameOverUIObj.SetActive(true);
        OpenSelect();
        Assert.False(Ui.ui8_ui0_ContinueAniObj.activeSelf);
        Press(Ui.UI6Select_Close);
        Assert.True(Ui.ui7_GameOverUIObj.activeSelf && Ui.ui8_ui0_ContinueAniObj.activeSelf && !Ui.uI6SelectCharactorObj.activeSelf);
        Assert.Equal(1, Ui.UI8_ui0_ani.GetInteger("AniType"));
    }

    [Fact]
    public void J12_TheRayPicksTheCharacterUnderItAndTheButtonsFollow()
    {
        // 3000 stars is exactly character 1's price, so the plain star-buy button shows rather
        // than its View variant.
        UiControl.star_Num_UI = 3000;
        OpenSelect();
        // After the opening glide the row rests at x 0, so character 0 is under the ray and its
        // Select button shows.
        Assert.Equal(0, scene.CharacterRow.transform.localPosition.x, 0);
        Assert.Equal("0", scene.Characters.newRayObj.name);
        Assert.True(scene.Characters.selectButton.activeSelf);

        DragTo(-300);
        // Ray object names are child indexes, and oldRayObj keeps the one picked before.
        Assert.Equal(("1", "0"), (scene.Characters.newRayObj.name, scene.Characters.oldRayObj.name));
        Assert.True(scene.Characters.starBuyButton.activeSelf && !scene.Characters.selectButton.activeSelf);
        Assert.Equal(("3000", 3000), (Ui.textUI6MoneyGet.text, Ui.charactor_unlockStarNum));
        // Five frames in, the picked character's image already shows one of its
        // SecondSpriteAniArray frames.
        Host.Step(5);
        var ani = Character(1).GetComponent<RayAni>();
        Assert.Contains(Character(1).GetComponent<Image>().sprite, ani.SecondSpriteAniArray);
        // By 40 frames the picked character has grown to scale 1.5 with x negative, while
        // character 0 is back at -1.
        Host.Step(35);
        Assert.InRange(Character(1).localScale.x, -1.5f, -1.45f);
        Assert.Equal(1.5f, Character(1).localScale.y, 1);
        Assert.Equal(-1f, Character(0).localScale.x, 2);

        // Letting go 20 units off a slot glides the row back onto it, so -280 settles at -300.
        DragTo(-280);
        Host.Step(60);
        Assert.Equal(-300, scene.CharacterRow.transform.localPosition.x, 0);

        // 100 stars is below every price here, so the star-buy button switches to its View
        // variant. Prices read 5000 for character 3 and 4500 for character 4, while character 2 is
        // unlocked by video.
        UiControl.star_Num_UI = 100;
        DragTo(-900);
        Assert.True(scene.Characters.starBuyButtonView.activeSelf && !scene.Characters.selectButton.activeSelf);
        Assert.Equal("5000", Ui.textUI6MoneyGetView.text);
        DragTo(-1200);
        Assert.Equal("4500", Ui.textUI6MoneyGetView.text);
        DragTo(-600);
        Assert.True(scene.Characters.vidoeButton.activeSelf && !scene.Characters.starBuyButtonView.activeSelf);
    }

    [Fact]
    public void J12_BuyingOrTheVideoUnlocksTheCharacterAndItsButtonsTurnToSelect()
    {
        // 5000 stars less character 1's 3000 leaves 2000, shown with an x prefix.
        UiControl.star_Num_UI = 5000;
        OpenSelect();
        DragTo(-300);
        Press(Ui.UI6Select_StarBuy);
        Assert.Equal((2000, "x2000"), (UiControl.star_Num_UI, UiControl.textUI0gameStar.text));
        // buyStatsArray is indexed by character, so index 1 is the one just bought.
        Assert.True(RaySocal.buyStatsArray[1]);
        Assert.True(scene.Characters.selectButton.activeSelf && !scene.Characters.starBuyButton.activeSelf);

        // Character 2 is the video slot, and its unlock lands only once the log shows the reward
        // ad closed.
        DragTo(-600);
        Press(Ui.UI6Select_VideoGet);
        Assert.True(Scene.StepUntil(() => Host.Log.Contains("rewardVideoAd close"), 100));
        Assert.True(RaySocal.buyStatsArray[2]);
        Assert.True(scene.Characters.selectButton.activeSelf && !scene.Characters.vidoeButton.activeSelf);
        // Characters 3 and 4 stay locked, so neither unlock spills into other slots.
        Assert.False(RaySocal.buyStatsArray[3] || RaySocal.buyStatsArray[4]);
    }

    [Fact]
    public void J13_TextsAndLooksFollowTheLanguageAndTheSavedStates()
    {
        // Language 0 gives the English texts below.
        Ui.UI4SetLanguageUI(0);
        // A state 0 card has no title and stands still, state 1 wobbles with its open text, and
        // state 2 shows the open text without wobbling. State 3 shows the chosen picture and
        // title: choice 1 while boolSelectOnePecture is true and choice 2 when false, as cards 3
        // and 4 show.
        Status.pictureNowState[1] = 1;
        Status.pictureNowState[2] = 2;
        Status.pictureNowState[3] = 3;
        Status.pictureNowState[4] = 3;
        Status.boolSelectOnePecture[4] = false;
        OpenSelect(3);
        Assert.Equal("Choose your daydream", Pictures.UnclockTextArray[5].text);
        // Lock texts name the stage that unlocks each card: card 0 at stage 1, card 8 at 40, and
        // card 3 at 15 in the Chinese check below.
        Assert.Equal(("Clear stage1\nunlock", "Clear stage40\nunlock"), (Pictures.ClockTextArray[0].text, Pictures.ClockTextArray[8].text));

        Assert.False(Pictures.textDreamTitleArray[0].gameObject.activeSelf);
        Assert.Equal(Quaternion.identity, scene.PictureCards[0].transform.localRotation);
        Assert.True(scene.PictureCards[1].OpenTextObj.activeSelf && !scene.PictureCards[1].BackImageObj.activeSelf);
        Assert.NotEqual(Quaternion.identity, scene.PictureCards[1].transform.localRotation);
        Assert.True(scene.PictureCards[2].OpenTextObj.activeSelf && !scene.PictureCards[2].BackImageObj.activeSelf);
        Assert.Equal(Quaternion.identity, scene.PictureCards[2].transform.localRotation);
        // Sprite names are Collect, then the picture index, then 0 for choice 1 or 1 for choice 2.
        Assert.Equal(("Collect30", "A supercar designed for me"), (Pictures.childObjImageArray[3].sprite.name, Pictures.textDreamTitleArray[3].text));
        Assert.Equal(("Collect41", "Go to the Moon"), (Pictures.childObjImageArray[4].sprite.name, Pictures.textDreamTitleArray[4].text));
        Assert.True(Pictures.textDreamTitleArray[4].gameObject.activeSelf && !scene.PictureCards[4].OpenTextObj.activeSelf);

        // Switching language does not refresh the card texts by itself; InitCollect rebuilds them.
        Ui.UI4SetLanguageUI(1);
        Pictures.InitCollect();
        Assert.Equal(("选择你的 白日梦", "通关关卡15\n解锁", "登月也没什么难的"),
            (Pictures.UnclockTextArray[0].text, Pictures.ClockTextArray[3].text, Pictures.textDreamTitleArray[4].text));
    }

    void Collect(int picture)
    {
        // Taps the card and allows up to 60 frames for the choice panel, failing the test if it
        // never opens.
        Pictures.Button_Collect(scene.PictureCards[picture]);
        Assert.True(Scene.StepUntil(() => Pictures.selecA_or_B_imageObj.activeSelf, 60));
    }

    void Choose(Action<Transform> choice)
    {
        // Runs the choice handler with the scene's button and allows up to 60 frames for the share
        // panel.
        choice(scene.Button);
        Assert.True(Scene.StepUntil(() => Pictures.ShareObj.activeSelf, 60));
    }

    [Fact]
    public void J13_ChoiceOnePaysItsStarsAndTheShareCloseCopiesTheTitle()
    {
        Ui.UI4SetLanguageUI(0);
        // Card 0 at state 1 can open, and 500 stars covers choice 1's price of 200.
        Status.pictureNowState[0] = 1;
        UiControl.star_Num_UI = 500;
        OpenSelect();
        // Card 5 is still at state 0, so a tap leaves it rotating and opens no panel.
        Pictures.Button_Collect(scene.PictureCards[5]);
        Host.Step(3);
        Assert.NotEqual(Quaternion.identity, scene.PictureCards[5].transform.localRotation);
        Assert.False(Pictures.selecA_or_B_imageObj.activeSelf);

        Collect(0);
        // Opening the panel from state 1 saves state 2 at once, before any choice is made.
        Assert.Equal(2, Saved.pictureNowState[0]);
        Assert.Equal("photobg", Pictures.selectUIImage.sprite.name);
        Assert.Equal(("Choice1:       x200", "1. Fall in love with Paris"), (Pictures.Button0Text.text, Pictures.sellect0_Text.text));
        // With buttonView0 hidden choice 1 is payable, while buttonView2 stays shown because
        // choice 2 is not yet unlocked.
        Assert.False(Pictures.buttonView0.activeSelf);
        Assert.True(Pictures.buttonView2.activeSelf);

        Choose(Pictures.ButtonSelect_0_Open);
        // 500 - 200 = 300 stars, both on screen and in the saved status, and the card moves to
        // state 3.
        Assert.Equal((300, 300, 3), (UiControl.star_Num_UI, Saved.StarNum_Status, Saved.pictureNowState[0]));
        Assert.Equal("Collect00", Pictures.childObjImageArray[0].sprite.name);
        Assert.Equal("Fall in love with Paris", Pictures.shareTalk_Text.text);
        Assert.Contains("Umeng event Collect1Unclock", Host.Log);

        // Closing the share panel copies the chosen title onto the card and shows it.
        Press(Pictures.CloseButtonSelect);
        Assert.False(Pictures.selecA_or_B_imageObj.activeSelf || Pictures.ShareObj.activeSelf);
        Assert.Equal("Fall in love with Paris", Pictures.textDreamTitleArray[0].text);
        Assert.True(Pictures.textDreamTitleArray[0].gameObject.activeSelf);

        // A state 3 card goes straight to the share panel without the choice panel.
        Pictures.Button_Collect(scene.PictureCards[0]);
        Assert.True(Scene.StepUntil(() => Pictures.ShareObj.activeSelf, 60));
    }

    [Fact]
    public void J13_ChoiceTwoByStageByTotalVideosAndByOneVideo()
    {
        // Language is left at its default, which the Chinese button texts below reflect, and cards
        // 0 to 2 start at state 2.
        Host.Step(5);
        for (int i = 0; i < 3; i++) Status.pictureNowState[i] = 2;
        OpenSelect();

        Collect(0);
        Assert.True(Pictures.buttonView2.activeSelf);
        Press(Pictures.CloseButtonSelect);
        // Stage 6 unlocks choice 2 of picture 0, so its locked view is gone on the next open.
        Status.showStageNum_Status = 6;
        Collect(0);
        Assert.False(Pictures.buttonView2.activeSelf);
        Choose(Pictures.ButtonSelect_2_Open);
        // Choice 2 sets boolSelectOnePecture false, and the card then shows the Collect01 sprite.
        Assert.Equal((3, false), (Saved.pictureNowState[0], Status.boolSelectOnePecture[0]));
        Assert.Equal("Collect01", Pictures.childObjImageArray[0].sprite.name);
        Press(Pictures.CloseButtonSelect);

        // Picture 2's choice 2 needs 5 videos in total, so a count of 5 unlocks it with the text
        // 5/5.
        Status.video_Time_Status = 5;
        Collect(2);
        Assert.False(Pictures.buttonView2.activeSelf);
        Assert.Equal("选择2：累计观看5/5次视频", Pictures.Button2Text.text);
        Choose(Pictures.ButtonSelect_2_Open);
        Assert.Equal("Collect21", Pictures.childObjImageArray[2].sprite.name);
        Press(Pictures.CloseButtonSelect);

        // Picture 1's choice 2 needs one video of its own, so the first press plays an ad instead
        // of opening the share panel.
        Collect(1);
        Pictures.ButtonSelect_2_Open(scene.Button);
        Assert.False(Pictures.ShareObj.activeSelf);
        Assert.True(Scene.StepUntil(() => Host.Log.Contains("rewardVideoAd close"), 100));
        Assert.True(Status.watchVideoArray[0]);
        // The ad raises the total from 5 to 6 and sets watchVideoArray[0], the flag for picture 1,
        // while temp_VideoTime keeps 5.
        Assert.Equal((6, 5), (Status.video_Time_Status, Pictures.temp_VideoTime));
        Assert.Equal("选择2：观看1/1次视频", Pictures.Button2Text.text);
        Choose(Pictures.ButtonSelect_2_Open);
        Assert.Equal((3, "Collect11"), (Saved.pictureNowState[1], Pictures.childObjImageArray[1].sprite.name));
    }

    [Fact]
    public void J13_AChoiceTwoPictureStaysChoiceTwoAfterARestart()
    {
        Ui.UI4SetLanguageUI(0);
        Status.pictureNowState[0] = 2;
        Status.showStageNum_Status = 6;
        OpenSelect();
        Collect(0);
        Choose(Pictures.ButtonSelect_2_Open);

        // Start runs again, and reopening select must rebuild card 0 as choice 2 with its English
        // title.
        Start();
        OpenSelect(3);
        Assert.Equal(("Collect01", "To be a pilot"), (Pictures.childObjImageArray[0].sprite.name, Pictures.textDreamTitleArray[0].text));
    }

    [Fact]
    public void J13_GiftVideosCountUpToWhatEachGiftNeeds()
    {
        // Each call counts one gift video. Gift 1 turns watched on its third call with a count of
        // 2, gift 2 on its fourth with a count of 3, and the seven calls leave the total at 7.
        Ui.UI6CollectGift(1);
        Assert.False(Status.watchVideoArray[1]);
        Ui.UI6CollectGift(1);
        Ui.UI6CollectGift(1);
        Assert.Equal((2, true), (Status.video_Time_Onece_StatusArray[1], Status.watchVideoArray[1]));
        Ui.UI6CollectGift(2);
        Ui.UI6CollectGift(2);
        Assert.False(Status.watchVideoArray[2]);
        Ui.UI6CollectGift(2);
        Ui.UI6CollectGift(2);
        Assert.Equal((3, true), (Status.video_Time_Onece_StatusArray[2], Status.watchVideoArray[2]));
        Assert.Equal(7, Saved.video_Time_Status);
    }

    [Fact]
    public void J13_AStageGatedChoiceOneCostsNoStars()
    {
        Status.pictureNowState[1] = Status.pictureNowState[4] = 1;
        Status.showStageNum_Status = 51;
        UiControl.star_Num_UI = 1000;
        OpenSelect();
        Collect(1);
        Press(Pictures.CloseButtonSelect);
        Collect(4);
        // At stage 51, picture 4's choice 1 shows neither its star icon nor its locked view, and
        // picking it leaves all 1000 stars.
        Assert.False(Pictures.button0StarObj.activeSelf || Pictures.buttonView0.activeSelf);
        Choose(Pictures.ButtonSelect_0_Open);
        Assert.Equal((1000, 3), (UiControl.star_Num_UI, Saved.pictureNowState[4]));
        Assert.Equal("Collect40", Pictures.childObjImageArray[4].sprite.name);
    }

    [Fact]
    public void J12_ACharactersAnimationStartsAtItsFirstFrameEvenWithOnlyOne()
    {
        // Built inactive so both one-frame sprite arrays are set before the object is switched on;
        // after 10 frames the image must still show the first frame.
        var character = new GameObject("Character");
        character.SetActive(false);
        var image = character.AddComponent<Image>();
        var ani = character.AddComponent<RayAni>();
        ani.spriteAniArray = new[] { new Sprite() };
        ani.SecondSpriteAniArray = new[] { new Sprite() };
        character.SetActive(true);
        Host.Step(10);
        Assert.Same(ani.spriteAniArray[0], image.sprite);
    }

    /// <summary>A collection card of the given type over a photo of the given shade, switched on.</summary>
    static (GameObject card, Image image, Image photo, GameObject select, Action<string> call) Card(Type cardType, float shade)
    {
        // Built inactive so the script's photo and selection fields are filled before activation.
        // The card type comes from theory data, so AddComponent and the field writes go through
        // reflection.
        var card = new GameObject("Card", typeof(RectTransform));
        card.SetActive(false);
        var image = card.AddComponent<Image>();
        var photo = new GameObject("Photo").AddComponent<Image>();
        photo.color = new Color(shade, shade, shade);
        var select = new GameObject("Selection");
        select.SetActive(false);
        var script = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(cardType).Invoke(card, null);
        cardType.GetField("image_Photo").SetValue(script, photo);
        cardType.GetField("game_ImageSelct").SetValue(script, select);
        card.SetActive(true);
        // The returned delegate calls a public parameterless method of the card script by name.
        return (card, image, photo, select, method => cardType.GetMethod(method).Invoke(script, null));
    }

    [Theory]
    [InlineData(typeof(funcTest2))]
    [InlineData(typeof(funcTest3))]
    public void J14_ACardWobblesFadesInOnTheFirstTapAndOpensOnTheNext(Type cardType)
    {
        // Shade 0.2 gives a dim photo for the first tap to fade up.
        var (card, image, photo, select, Call) = Card(cardType, 0.2f);

        Host.Step(3);
        Assert.NotEqual(Quaternion.identity, card.transform.localRotation);
        // The first tap turns raycasts off for the fade; they are still off at 50 frames and back
        // on by 130, with the photo at full brightness.
        Call("StageOpen_Function");
        Assert.False(image.raycastTarget);
        Host.Step(50);
        Assert.False(image.raycastTarget);
        Host.Step(80);
        Assert.True(image.raycastTarget);
        Assert.True(photo.color.r >= 1);
        // The second tap opens the selection and stops the wobble.
        Call("StageOpen_Function");
        Assert.True(select.activeSelf);
        Assert.Equal(Quaternion.identity, card.transform.localRotation);

        // TrueImage hides the photo and the selection and leaves the card untappable.
        Call("TrueImage");
        Assert.False(photo.gameObject.activeSelf || select.activeSelf || image.raycastTarget);
    }

    [Theory]
    [InlineData(typeof(funcTest2))]
    [InlineData(typeof(funcTest3))]
    public void J14_AFirstTapOnABrightPhotoLetsTheNextTapOpenTheSelection(Type cardType)
    {
        // With the photo already at full shade, raycasts are back on one frame after the first
        // tap.
        var (_, image, _, select, call) = Card(cardType, 1);
        call("StageOpen_Function");
        Host.Step();
        Assert.True(image.raycastTarget);
        call("StageOpen_Function");
        Assert.True(select.activeSelf);
    }
}
