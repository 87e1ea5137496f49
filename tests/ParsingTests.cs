/*
 * Checks that the XML parsers for animations, frames, workouts, songs and cardio voices fill their
 * fields, apply defaults when attributes are absent, and throw on the inputs they cannot take.
 * Each test builds a small fragment with Node and passes its root element to a fresh definition's
 * ParseXML. Parallel runs are turned off for the assembly because the tests share static state
 * such as the data path and the running app.
 */
using System;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ParsingTests
{
	/// <summary>
	/// Hands back the root element rather than the document, which is the node every test passes to
	/// ParseXML.
	/// </summary>
	static XmlNode Node(string xml)
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(xml);
		return doc.DocumentElement;
	}

	[Fact]
	public void AnimationDefaultsApplyWhenAttributesAreAbsent()
	{
		AnimationDef def = new AnimationDef();
		def.ParseXML(Node("<anim anim='squat' />"));

		Assert.Equal("squat", def.animname);
		Assert.Equal(string.Empty, def.animset);
		Assert.Equal(-1, def.chair);
		Assert.Equal(1, def.modify_set);
		Assert.Equal(1f, def.cameraTime);
		Assert.Equal(ModifyType.none, def.modify);
		Assert.True(def.beginner && def.intermediate && def.advanced);
		Assert.Null(def.frameCommands);
	}

	[Fact]
	public void AnimationReadsEveryAttributeAndItsFrames()
	{
		AnimationDef def = new AnimationDef();
		def.ParseXML(Node("<anim animset='Warmup' title='Go' count='3' time='20' anims='2' camera='Side' camera_time='1.5' body='1' weights='true' " +
			"bottle='true' chair='2' blend_frames='4' modify='exit_choice2' modify_set='2' clip_frames='6' end='true' finished='true' " +
			"music_link='true' exercise_done='true' beginner='false'><frame id='10' command='set_camera' camera='Front' camera_time='2' /></anim>"));

		Assert.Equal("Warmup", def.animset);
		// Setting animset alone leaves animname empty. The attribute and field names differ: anims
		// lands in numAnims and camera_time in cameraTime.
		Assert.Equal(string.Empty, def.animname);
		Assert.Equal(3, def.count);
		Assert.Equal(20, def.time);
		Assert.Equal(2, def.numAnims);
		Assert.Equal(1.5f, def.cameraTime);
		Assert.Equal(4f, def.blend_frames);
		Assert.Equal(ModifyType.exit_choice2, def.modify);
		Assert.Equal(2, def.modify_set);
		Assert.Equal(6, def.clipFrames);
		Assert.True(def.weights && def.bottle && def.end && def.finished && def.musicLink && def.exercise_done);
		Assert.False(def.beginner);
		// The nested frame becomes the only FrameCommand and is parsed from its own attributes.
		// Without frames, the list stays null.
		FrameCommand frame = Assert.Single(def.frameCommands);
		Assert.Equal(10, frame.frame);
		Assert.Equal("set_camera", frame.command);
		Assert.Equal("Front", frame.camera);
		Assert.Equal(2f, frame.camera_time);
	}

	[Fact]
	public void ModifyNamesMapToTheChoiceNumbers()
	{
		// Choice n maps to enum value 5 + n - 1, so exit_choice1 is 5 and exit_choice3 is 7.
		Assert.Equal(ModifyType.exit_choice1, (ModifyType)(5 + 1 - 1));
		Assert.Equal(ModifyType.exit_choice3, (ModifyType)(5 + 3 - 1));
		Assert.True(ModifyType.exit < ModifyType.exit_choice1 && ModifyType.none < ModifyType.start);
		AnimationDef def = new AnimationDef();
		// Modify names must match the enum exactly, so the capitalised Exit is rejected.
		Assert.Throws<ArgumentException>(() => def.ParseXML(Node("<anim anim='a' modify='Exit' />")));
	}

	[Fact]
	public void FrameCommandNeedsIdAndCommand()
	{
		// A frame lacking either id or command throws instead of taking a default.
		Assert.Throws<NullReferenceException>(() => new FrameCommand().ParseXML(Node("<frame command='vo' />")));
		Assert.Throws<NullReferenceException>(() => new FrameCommand().ParseXML(Node("<frame id='1' />")));

		FrameCommand missingVoice = new FrameCommand();
		// An unknown voice clip name does not throw, and audioClip is left null.
		missingVoice.ParseXML(Node("<frame id='1' command='vo' vo='no_such_clip' />"));
		Assert.Null(missingVoice.audioClip);
	}

	[Fact]
	public void WorkoutReadsItsDaysAndTheirAnims()
	{
		WorkoutDef workout = new WorkoutDef();
		workout.ParseXML(Node("<workout id='5andhold'><title>Five and hold</title><days>" +
			"<day id='Warmup'><animation><anim anim='a' /><anim anim='b' /></animation></day>" +
			"<day id='Day1Set1'><animation><anim animset='Warmup' /></animation></day></days></workout>"));

		Assert.Equal("5andhold", workout.id);
		Assert.Equal("Five and hold", workout.title);
		// Days keep document order. A day may point to another day by animset instead of listing
		// clips.
		Assert.Equal(new[] { "Warmup", "Day1Set1" }, workout.days.ConvertAll(d => d.id));
		Assert.Equal(new[] { "a", "b" }, workout.days[0].animations.ConvertAll(a => a.animname));
		Assert.Equal("Warmup", workout.days[1].animations[0].animset);
	}

	[Fact]
	public void SongsNeedAnIdAndDefaultTheRestToEmpty()
	{
		SongDef song = new SongDef();
		song.ParseXML(Node("<song id='1'><file>Songs/one</file><title>One</title></song>"));
		Assert.Equal("Songs/one", song.filename);
		Assert.Equal("One", song.title);
		Assert.Equal(string.Empty, song.artist);
		Assert.Equal(string.Empty, song.album);
		// A song with no id throws, while absent artist and album become empty strings.
		Assert.Throws<NullReferenceException>(() => new SongDef().ParseXML(Node("<song><file>x</file></song>")));

		CardioVO vo = new CardioVO();
		// CardioVO reads the same element without needing an id.
		vo.ParseXML(Node("<song><artist>Coach</artist></song>"));
		Assert.Equal("Coach", vo.artist);
		Assert.Equal(string.Empty, vo.filename);
		Assert.Equal(string.Empty, vo.album);
	}
}
