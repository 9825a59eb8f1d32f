// The phone stand-in's console: starts the app, prints the screen, then takes one command a line
// from standard input (tap NAME, type NAME TEXT, menu, back) and prints what follows each.
using System;

namespace PhoneHost
{
    public static class Program
    {
        public static void Main()
        {
            var phone = new Phone();
            Console.Write(phone.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
                Console.Write(phone.Do(line));
        }
    }
}
