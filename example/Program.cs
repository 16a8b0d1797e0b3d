/*
 * Reads a whole view from standard input, prints each element's properties and its Left value as a
 * number, marks every element visible, then writes the changed view back out in the same text
 * form.
 */
using System;
using System.Collections.Generic;
using NeutrinoUIDesigner;

namespace Example
{
    class Program
    {
        static void Main()
        {
            // Reads a view's text, such as "Name:button1;Left:10;|Name:label1;Text:Hi;|".
            List<Element> view = Element.DeserializeView(Console.In.ReadToEnd());
            foreach (var element in view)
            {
                foreach (var item in element.Properties)
                {
                    Console.WriteLine(item.Key + " = " + item.Value);
                }
                Console.WriteLine("Left as a number: " + element.GetPropertyInt("Left"));
                // This is set after printing, so it shows only in the final serialized output.
                element.SetProperty("Visible", "true");
                Console.WriteLine();
            }
            Console.WriteLine(Element.SerializeView(view));
        }
    }
}
