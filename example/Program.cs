/*
 * Runs MotionIO once against the axes and I/O of MotionIO_DALRETO.ini and prints what it reads
 * back. The cards are opened and initialised, then axis 0 on the card and axis 2 on the ring are
 * each homed, moved and printed. Next come a line move, output and input checks, and a status line
 * for every axis, and the cards are closed last. The results of Device_On and Device_Initial are
 * only printed, so the moves run even when either fails.
 */
using System;
using Velbevio;

// Drives the four axes of MotionIO_DALRETO.ini: 0 and 1 on the card, 2 and 3 on the ring.
class Program
{
    static void Main()
    {
        Console.WriteLine("Device_On: " + MotionIO.Device_On());
        Console.WriteLine("Device_Initial: " + MotionIO.Device_Initial(0));

        // Axes 0 and 2 are the first axis of each card type, so the same calls reach both
        // wrappers.
        foreach (int axis in new[] { 0, 2 })
        {
            MotionIO.ServoOn(axis);
            MotionIO.HomeMove(axis);
            Console.WriteLine("axis " + axis + " homed at " + MotionIO.GetPosition(axis) + " mm");
            MotionIO.Ptp_Move(axis, 12.5);
            Console.WriteLine("axis " + axis + " after a 12.5 mm relative move: " + MotionIO.GetPosition(axis) + " mm");
            MotionIO.Ptp_Abs_Move(axis, 40);
            Console.WriteLine("axis " + axis + " after an absolute move to 40 mm: " + MotionIO.GetPosition(axis) + " mm");
        }

        // Both axes are on the card; a line move over axes of two card types does nothing.
        MotionIO.Line_Abs_Move(0, 1, 10, 20);
        Console.WriteLine("line move of axes 0 and 1: " + MotionIO.GetPosition(0) + " mm, " + MotionIO.GetPosition(1) + " mm");

        MotionIO.Y_OUTPUT_ON(3);
        Console.WriteLine("output 3 on: Y_INPUT(3) = " + MotionIO.Y_INPUT(3));
        MotionIO.Y_OUTPUT_OFF(3);
        Console.WriteLine("output 3 off: Y_INPUT(3) = " + MotionIO.Y_INPUT(3));
        Console.WriteLine("input 5: X_INPUT(5) = " + MotionIO.X_INPUT(5));

        for (int axis = 0; axis < MotionIO.MaxAxisNumber; axis++)
            Console.WriteLine("axis " + axis + ": " + MotionIO.GetPosition(axis) + " mm, stopped " + MotionIO.GetAxisStop(axis)
                + ", home " + MotionIO.GetHomeStatus(axis) + ", +limit " + MotionIO.GetPLimitStatus(axis)
                + ", -limit " + MotionIO.GetNLimitStatus(axis) + ", alarm " + MotionIO.GetAlarm(axis)
                + ", in position " + MotionIO.GetAxisInPos(axis));

        MotionIO.Device_Off();
        Console.WriteLine("cards closed");
    }
}
