using System.Collections.Generic;
using Scripts.Util;
using Xunit;

public class ObservableTests
{
    [Fact]
    public void SubscribersGetOldAndNewValuesUntilDisposed()
    {
        var observable = new Observable<int>(1);
        var changes = new List<(int, int)>();
        var values = new List<int>();
        observable.Subscribe((oldValue, newValue) => changes.Add((oldValue, newValue)));
        var subscription = observable.Subscribe(values.Add);

        observable.Value = 2;
        subscription.Dispose();
        observable.Value = 3;

        Assert.Equal(new[] { (1, 2), (2, 3) }, changes);
        Assert.Equal(new[] { 2 }, values);
    }
}
