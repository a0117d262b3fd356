// The example does the phone's part: it launches the app's launcher activity on the stand-in phone,
// then hands it each command read from standard input and prints what the phone shows.
using System;
using System.Reflection;
using Android;

var phone = Phone.Launch(Assembly.Load("SolratoDroid"), Console.Out);
string line;
while (phone.IsRunning && (line = Console.ReadLine()) != null)
{
    if (line.Trim().Length > 0)
        phone.Do(line);
}
