// The start: the host's part only. It launches App in the stand-in phone and prints the screen; each
// line typed taps the button with that word, or suspends, resumes or closes the app.
using System;
using GuessMyAge;
using StandIn;

PhoneHost.Launch<App>();
Console.WriteLine(PhoneHost.Screen());
string line;
while ((line = Console.ReadLine()) != null)
{
    line = line.Trim();
    Console.WriteLine();
    switch (line)
    {
        case "suspend":
            PhoneHost.Suspend();
            Console.WriteLine("(suspended: type resume)");
            continue;
        case "resume":
            PhoneHost.Resume();
            break;
        case "close":
            PhoneHost.Close();
            Console.WriteLine("(closed)");
            return;
        default:
            if (!PhoneHost.Tap(line))
            {
                Console.WriteLine("(no button \"" + line + "\" on the screen)");
                continue;
            }
            break;
    }
    Console.WriteLine(PhoneHost.Screen());
}
PhoneHost.Close();
