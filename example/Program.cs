#:project ../src/ObteTro.CustomActions.csproj
// Plays SharePoint: activates Feature.xml's receiver on a web of the lists on standard input,
// a template and an optional field schema a line.
using System.Xml.Linq;
using Microsoft.SharePoint;

var web = new SPWeb();
for (string line; (line = Console.ReadLine()) != null;)
{
    var parts = line.Split(' ', 2);
    web.Lists.Add(new SPList(Enum.Parse<SPListTemplateType>(parts[0])));
    if (parts.Length > 1) web.Lists[^1].Fields.Add(new SPField { SchemaXml = parts[1] });
}

var feature = XElement.Load(args[0]);
var receiver = (SPFeatureReceiver)Activator.CreateInstance(Type.GetType(
    feature.Attribute("ReceiverClass").Value + ", " + feature.Attribute("ReceiverAssembly").Value));
receiver.FeatureActivated(new SPFeatureReceiverProperties { Feature = { Parent = web } });

foreach (var list in web.Lists)
{
    Console.WriteLine(list.BaseTemplate);
    list.Fields.ForEach(f => Console.WriteLine($"  {f.SchemaXml} in list settings: {f.ShowInListSettings}"));
    list.Views.ForEach(v => Console.WriteLine($"  view {v.Title}: {v.Query}"));
}
