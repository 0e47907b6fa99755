/*
 * Unit tests for utility types: messaging over a named pipe, sorting names with numbers in them,
 * batched collection notifications, a JSON converter that accepts one value or an array, and
 * reading and writing environment variables. Each test builds its own objects. The last test also
 * changes the process environment.
 */
using System.Collections.Specialized;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using DeepL.Utilities;
using DeepL.Utilities.Environment;
using DeepL.Utilities.Ipc;
using DeepL.Utilities.Json.NewtonsoftConverters;
using Newtonsoft.Json;
using Xunit;

namespace Client.Tests;

public class UtilitiesTests
{
    public record Message(string Text);

    [Fact]
    public async Task IpcFacadeDeliversAMessageOverANamedPipe()
    {
        // A fresh GUID in the pipe name keeps parallel or leftover test runs from sharing a pipe.
        var pipes = new IpcPipeFactory(new IpcPipeConfig("client-tests-" + Guid.NewGuid().ToString("N")));
        var facade = new IpcFacade(pipes, new IpcReaderWriterFactory());
        // ToTask subscribes before anything is written, so the first message can't be missed. The
        // ten-second timeout makes the test fail instead of hanging if nothing arrives.
        Task<Message> received = facade.GetExternalMessagesAs<Message>(NewThreadScheduler.Default)
            .FirstAsync().Timeout(TimeSpan.FromSeconds(10)).ToTask();

        // The plain string is sent first. The typed stream is expected to skip it and deliver the
        // Message that follows.
        facade.WriteMessage("not a message");
        facade.WriteMessage(new Message("C:\\file.docx"));

        Assert.Equal("C:\\file.docx", (await received).Text);
    }

    [Fact]
    public void AlphaNumericComparerOrdersNumbersByValue()
    {
        var names = new List<string> { "file10", "file2", "file1" };
        // Ordinal sorting would put "file10" before "file2". This comparer is expected to order
        // the digit runs by numeric value.
        names.Sort(new AlphaNumericComparer());
        Assert.Equal(new[] { "file1", "file2", "file10" }, names);
    }

    [Fact]
    public void RangeObservableCollectionRaisesOneChangeForAddRange()
    {
        var collection = new RangeObservableCollection<int>();
        var changes = new List<NotifyCollectionChangedEventArgs>();
        collection.CollectionChanged += (_, e) => changes.Add(e);

        collection.AddRange(new[] { 1, 2, 3 });

        // AddRange is expected to raise one Reset event for all three items, not three Add events.
        Assert.Single(changes);
        Assert.Equal(NotifyCollectionChangedAction.Reset, changes[0].Action);
        Assert.Equal(3, collection.Count);
    }

    private class Holder
    {
        [JsonConverter(typeof(SingleOrArrayConverter<string>))]
        public List<string> Values { get; set; } = new();
    }

    [Fact]
    public void SingleOrArrayConverterReadsSingleValuesAndArrays()
    {
        Assert.Equal(new[] { "a" }, JsonConvert.DeserializeObject<Holder>("{\"Values\":\"a\"}")!.Values);
        Assert.Equal(new[] { "a", "b" }, JsonConvert.DeserializeObject<Holder>("{\"Values\":[\"a\",\"b\"]}")!.Values);
        // A JSON null for the list is expected to throw instead of giving an empty or null list.
        Assert.ThrowsAny<ArgumentNullException>(() => JsonConvert.DeserializeObject<Holder>("{\"Values\":null}"));
    }

    [Fact]
    public void EnvironmentVariableManagerSetsAndReadsBack()
    {
        var manager = new EnvironmentVariableManager();
        manager.SetEnvironmentVariable("CLIENT_TESTS_VARIABLE", "value");
        Assert.Equal("value", manager.GetEnvironmentVariable("CLIENT_TESTS_VARIABLE"));
        // Setting the value to null is expected to remove the variable, so reading it back gives
        // null.
        manager.SetEnvironmentVariable("CLIENT_TESTS_VARIABLE", null!);
        Assert.Null(manager.GetEnvironmentVariable("CLIENT_TESTS_VARIABLE"));
    }
}
