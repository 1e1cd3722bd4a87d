/*
 * Xunit tests drive BPSocial's Facebook invite, login and post flows against the FB object. The
 * tests set FB's friends, permissions and userAccepts switch, then read back the invite requests
 * it logged in requestsSent. Every outcome passed to the finish callback is kept as "action state"
 * text, so a test can compare the full ordered run of reports at the end. After each call the
 * tests advance 0.2 seconds of frames so the started work has finished before anything is
 * asserted.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FacebookTests : World
{
	/// <summary>
	/// Finished fills this in call order, and each test compares the whole list, so an extra report
	/// or a change of order fails the test.
	/// </summary>
	List<string> outcomes = new List<string>();

	void Finished(ActionFacebook action, ActionState state)
	{
		// Both values print by name, giving entries such as "InviteFriend Success".
		outcomes.Add(action + " " + state);
	}

	static void Friends(int count)
	{
		// Appends "Friend 0" up to "Friend count-1", so every name is distinct; the batch test
		// counts distinct names to prove every friend was invited.
		FB.friends.AddRange(Enumerable.Range(0, count).Select(i => "Friend " + i));
	}

	[Fact]
	public void Invite_from_the_shop_adds_a_life_or_shows_max_life_and_always_unpauses()
	{
		Load("MainGame");
		Friends(3);
		Scenes.Press("Button Invite");
		// The game stays paused while the invite is under way, and the pause is checked again once
		// it has finished.
		Assert.True(GameContext.isPause);
		Scenes.Frames(0.2f);
		Assert.Equal(3, FB.requestsSent.Single().Length);
		// Lives start at 3 in this scene, as the cancel test also checks, so one accepted invite
		// brings them to 4.
		Assert.Equal(4, GameContext.NUMBER_LIVES_PLAYER);
		Assert.Equal("4", Text("Label Lives"));
		Assert.Equal("Your Life +1", Text("Label Notification"));
		Assert.False(GameContext.isPause);

		// At 5 lives the invite still goes out, but the count stays the same and the max-life
		// notice replaces the +1 notice; the pause is lifted in both cases.
		GameContext.NUMBER_LIVES_PLAYER = 5;
		Scenes.Press("Button Invite");
		Scenes.Frames(0.2f);
		Assert.Equal(5, GameContext.NUMBER_LIVES_PLAYER);
		Assert.Equal(GameContext.notifiMaxLife, Text("Label Notification"));
		Assert.False(GameContext.isPause);
	}

	[Fact]
	public void Cancelled_login_leaves_lives_alone_and_unpauses()
	{
		Load("MainGame");
		// When the user refuses, no life is added, yet the pause taken on the press must still be
		// released.
		FB.userAccepts = false;
		Scenes.Press("Button Invite");
		Scenes.Frames(0.2f);
		Assert.Equal(3, GameContext.NUMBER_LIVES_PLAYER);
		Assert.False(GameContext.isPause);
	}

	[Fact]
	public void Invites_go_in_batches_of_50_from_the_saved_offset()
	{
		Friends(120);
		for (int i = 0; i < 3; i++)
		{
			BPSocial.Instance.InviteFriend(Finished);
			Scenes.Frames(0.2f);
		}
		// With 120 friends the three batches are friends 0–49 and 50–99, then the last 20 followed
		// by the first 30 again. The offset carries over between calls and wraps round the list,
		// and the next lines check exactly that split.
		string[][] sent = FB.requestsSent.ToArray();
		Assert.Equal(new[] { 50, 50, 50 }, sent.Select(r => r.Length));
		Assert.Equal(120, sent[0].Concat(sent[1]).Concat(sent[2].Take(20)).Distinct().Count());
		Assert.Equal(sent[0].Take(30), sent[2].Skip(20));
		Assert.Equal(Enumerable.Repeat("InviteFriend Success", 3), outcomes);
	}

	[Fact]
	public void Invite_selector_reports_send_and_cancel()
	{
		Friends(2);
		BPSocial.Instance.InviteFriendSelector(Finished);
		Scenes.Frames(0.2f);
		// The first selector call is accepted and reports Success; this refusal must report
		// Cancel, not Error.
		FB.userAccepts = false;
		BPSocial.Instance.InviteFriendSelector(Finished);
		Scenes.Frames(0.2f);
		Assert.Equal(new[] { "InviteFriendSelector Success", "InviteFriendSelector Cancel" }, outcomes);
	}

	[Theory]
	[InlineData(ActionFacebook.PostFeed)]
	[InlineData(ActionFacebook.PostScreenShot)]
	public void Posts_ask_for_publish_actions_then_post_and_report_refusal_and_errors(ActionFacebook action)
	{
		FacebookActionFinishCallabck finished = Finished;
		System.Action post = () =>
		{
			if (action == ActionFacebook.PostFeed) BPSocial.Instance.PostFeed("score", "name", "about", "link", "picture", finished);
			else BPSocial.Instance.PostScreenShot("score", finished);
			Scenes.Frames(0.2f);
		};
		FB.userAccepts = false;
		post();
		FB.userAccepts = true;
		post();
		FB.permissions.Remove("publish_actions");
		post();
		BPSocial.Instance.StartCoroutine(BPSocial.Instance.LoginForPushlishAction());
		Scenes.Frames(0.2f);
		// Four calls produce only three reports, so this list fixes both the order of the reports
		// and the fact that one call reports nothing.
		Assert.Equal(new[] { "JustLogin PermisionNotPermitted", action + " Success", action + " Error" }, outcomes);
	}

	[Fact]
	public void Screenshot_is_taken_then_posted_when_publish_actions_is_already_granted()
	{
		BPSocial.Instance.PostFeed("score", "name", "about", "link", "picture", Finished);
		Scenes.Frames(0.2f);
		BPSocial.Instance.PostScreenShot("score", Finished);
		Scenes.Frames(0.2f);
		Assert.Equal(new[] { "PostFeed Success", "PostScreenShot Success" }, outcomes);
	}

	[Fact]
	public void A_friend_list_that_failed_is_fetched_again_by_the_next_invite()
	{
		Friends(2);
		BPSocial.Instance.StartCoroutine(BPSocial.Instance.Login(null));
		Scenes.Frames(0.2f);
		// Without user_friends the invite fails with Error and sends nothing.
		FB.permissions.Remove("user_friends");
		BPSocial.Instance.InviteFriend(Finished);
		Scenes.Frames(0.2f);
		FB.permissions.Add("user_friends");
		BPSocial.Instance.InviteFriend(Finished);
		Scenes.Frames(0.2f);
		// Only the second invite sent a request, and it names both friends, so the friend list was
		// fetched again after the failed attempt.
		Assert.Equal(2, FB.requestsSent.Single().Length);
		Assert.Equal(new[] { "InviteFriend Error", "InviteFriend Success" }, outcomes);
	}

	[Fact]
	public void Login_for_invite_friend_runs_the_queued_action_or_reports_refusal()
	{
		Friends(2);
		FB.userAccepts = false;
		BPSocial.Instance.InviteFriend(Finished);
		Scenes.Frames(0.2f);
		BPSocial.Instance.StartCoroutine(BPSocial.Instance.LoginForInviteFriend());
		Scenes.Frames(0.2f);
		FB.userAccepts = true;
		// Once the user accepts, the login grants the friend permission and runs the invite left
		// from the refused attempt, which then reports Success.
		BPSocial.Instance.StartCoroutine(BPSocial.Instance.LoginForInviteFriend());
		Scenes.Frames(0.2f);
		Assert.True(BPSocial.Instance.UserFriendPermissed);
		Assert.Equal(new[] { "JustLogin Cancel", "JustLogin PermisionNotPermitted", "InviteFriend Success" }, outcomes);
	}
}
