/*
 * Runs ListOrder's activation on stub webs and checks that a task-type list's hidden Order field
 * ends up shown and out of list settings, with a By Order view sorted on it. It also checks that
 * one list's failure still lets later lists be processed before an AggregateException is thrown.
 */
#:package xunit.v3@3.2.2
#:project ../src/ObteTro.CustomActions.csproj
using Microsoft.SharePoint;
using ObteTro.CustomActions;
using Xunit;

public class FeatureActivatedTests
{
    const string Hidden = "<Field DisplayName=\"Order\" Hidden=\"TRUE\"/>";
    const string Shown = "<Field DisplayName=\"Order\" Hidden=\"FALSE\"/>";
    const string Sorted = "<OrderBy><FieldRef Name ='Order'/></OrderBy>";

    static SPList List(SPListTemplateType template, string schema)
    {
        return new SPList(template) { Fields = { new SPField { SchemaXml = schema } } };
    }

    static void Activate(params SPList[] lists)
    {
        new ListOrder().FeatureActivated(new SPFeatureReceiverProperties { Feature = { Parent = new SPWeb { Lists = new(lists) } } });
    }

    [Fact]
    public void ShowsOrderAndSortsANewView()
    {
        var tasks = List(SPListTemplateType.Tasks, Hidden);
        Activate(tasks);
        Assert.Equal((Shown, false), (tasks.Fields[0].SchemaXml, tasks.Fields[0].ShowInListSettings));
        Assert.Equal(("By Order", Sorted), (tasks.Views[1].Title, tasks.Views[1].Query));
    }

    [Fact]
    public void SkipsOtherListsAndOneThatThrowsAndReusesTheView()
    {
        var others = new[] { List(SPListTemplateType.DocumentLibrary, Hidden),
            List(SPListTemplateType.Contacts, "<Field DisplayName=\"Name\"/>"), List(SPListTemplateType.GenericList, "<") };
        // Lowercase true checks that the hidden flag is matched without regard to case.
        var gantt = List(SPListTemplateType.GanttTasks, Hidden.Replace("TRUE", "true"));
        // A view already titled By Order should be reused, so the count stays at two.
        gantt.Views.Add(new SPView { Title = "By Order" });
        Assert.Throws<AggregateException>(() => Activate([.. others, gantt]));
        Assert.All(others, list => Assert.Single(list.Views));
        Assert.Equal((Shown, 2, Sorted), (gantt.Fields[0].SchemaXml, gantt.Views.Count, gantt.Views[1].Query));
    }
}
