/*
 * Drives the classroom part of scene 0 through SceneTest's command strings: students who are hit
 * throw ammo back and turn, the teacher patrols and confiscates, the board scrolls a question
 * while the paper gets answer blocks, and the question parser and wrapper are called by
 * reflection. Timing is counted in frames, except where Classroom.Paced is switched on or the test
 * sleeps in real time.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

public class ClassTests : SceneTest
{
    [Fact]
    public void HitStudentsThrowAmmoOnlyWhileThePlayerLooksAway()
    {
        Run("hit Ball Student1");
        var ammo = ThrownAmmo(660);
        Assert.NotEmpty(ammo);
        // Student1 stands behind the player and throws toward +z; Student2 is in view and holds back.
        Assert.All(ammo, a => Assert.True(a.GetComponent<Rigidbody>().velocity.z > 0));
    }

    [Fact]
    public void AHitStudentTurnsAtOnceHoldsAndTurnsBack()
    {
        var student = Find("Student2").transform;
        Run("hit Ball Student2", "frames 1");
        // One frame after the hit the yaw has already left 0, and 20 frames later it is 18.43 to
        // one decimal place; the loop then allows up to 3000 frames for it to return to exactly 0.
        Assert.NotEqual(0, student.rotation.eulerAngles.y);
        Run("frames 20");
        Assert.Equal(18.43, student.rotation.eulerAngles.y, 1);
        for (int i = 0; i < 3000 && student.rotation.eulerAngles.y != 0; i++)
            Run("frames 1");
        Assert.Equal(0, student.rotation.eulerAngles.y);
    }

    [Fact]
    public void TheTeacherWalksAndConfiscatesWhatHitsHim()
    {
        var teacher = Find("Teacher").transform;
        var confiscated = Find("Confiscated").transform;
        // He turns until the ray along his facing meets LeftEnd (yaw 288 to 306), then steps along his right.
        for (int i = 0; i < 300 && teacher.position == new Vector3(0, 0, 8); i++)
            Run("frames 1");
        Assert.InRange(teacher.rotation.eulerAngles.y, 288, 306);
        var step = teacher.position;
        Run("frames 1");
        Near(teacher.right * 0.02f, teacher.position - step);
        Run("hit Ball Teacher", "frames 1");
        Assert.Null(Find("Ball"));
        Assert.True(confiscated.localScale.x < 0);
        var position = teacher.position;
        Run("frames 10");
        Assert.Equal(position, teacher.position);
        // This wait is in real time, not frames, before Confiscated's scale is expected back at
        // zero.
        Thread.Sleep(2100);
        Run("frames 1");
        Assert.Equal(Vector3.zero, confiscated.localScale);
    }

    [Fact]
    public void TheBoardShowsAQuestionAndThePaperGetsANumberedBlockPerAnswer()
    {
        Classroom.Paced = true;
        Run("frames 60");
        Assert.Equal("", Get<TextMesh>("Board").text);
        // A line shows once the scroll time (2 s) has passed.
        Run("frames 80");
        var shown = Get<TextMesh>("Board").text;
        Assert.Equal(1, shown.Count(c => c == '\n'));
        // Flat collapses spaces and newlines, so the wrapped board line can be matched as a prefix
        // of a question joined with its answers; First throws if none matches.
        var question = Get<Questions>("Board").AllQuests.First(q => Flat(q.Quest + string.Concat(q.Answers)).StartsWith(Flat(shown)));
        var blocks = GameObject.FindGameObjectsWithTag("Answer");
        Assert.All(blocks, b => Assert.Equal(Find("Paper").transform, b.transform.parent));
        Assert.Equal(Enumerable.Range(1, question.Answers.Count).Select(i => i.ToString()), blocks.Select(b => b.GetComponent<TextMesh>().text));
    }

    static string Flat(string text) => string.Join(" ", text.Split(new[] { ' ', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));

    [Fact]
    public void QuestionsParsesItsFileAndWrapsLongLines()
    {
        var questions = Get<Questions>("Board");
        var file = System.IO.Path.GetTempFileName();
        // Expected parse: the text before the first period becomes the question, and only " a -
        // one" and " b - two" are kept as answers, leading space included, while "x" and "tail"
        // are dropped.
        File.WriteAllText(file, "Q. a - one.  x. b - two. tail\n");
        questions.AllQuests.Clear();
        Call(questions, "Load", file);
        var parsed = Assert.Single(questions.AllQuests);
        Assert.Equal("Q", parsed.Quest);
        Assert.Equal(new[] { " a - one", " b - two" }, parsed.Answers);
        Assert.Equal(new[] { " ab cd", "ef" }, (List<string>)Call(questions, "Wrap", "ab cd ef", 6));
    }

    /// <summary>
    /// Invokes a private instance method by name; a misspelt name makes GetMethod return null and
    /// the call throw, and a void method such as Load returns null.
    /// </summary>
    static object Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
}
