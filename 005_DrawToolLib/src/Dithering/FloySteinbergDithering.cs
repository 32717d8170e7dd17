/*
 * Turns a bitmap, in place, into a dithered black-and-white image using Floyd–Steinberg error
 * diffusion. The method locks the pixels as 32bpp ARGB and reduces each one to a single grey byte
 * in a separate buffer. It then walks that buffer, sets each value to black or white, and pushes
 * the rounding error onto neighbours not yet visited, with weights 7/16, 5/16, 3/16 and 1/16.
 * Finally it writes every buffer byte back as an opaque grey pixel and unlocks the bitmap; the
 * lock has to come before any pointer access.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace DrawToolLib.Dithering {
    public class FloySteinbergDithering {

        /// <summary>
        /// Grey levels 128..255 become white (255) and 0..127 become black (0), so the leftover
        /// error is at most 127 either way and fits in an sbyte.
        /// </summary>
        private const int Threshold = 128;

        /// <summary>
        /// The image is read and rewritten through a raw int pointer, so the whole method runs
        /// inside one LockBits/UnlockBits pair.
        /// </summary>
        unsafe public static void process( Bitmap img ) {

            BitmapData bd = img.LockBits( new Rectangle( 0, 0, img.Width, img.Height ),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb );

            // image size
            int height = bd.Height;
            int width  = bd.Width;
            // size counts pixels; the greyscale and write-back loops step that many 4-byte ints
            // forward from Scan0, relying on a 32bpp row being exactly width ints long.
            int size   = height * width;

            int* vgaPixPtr = (int*) bd.Scan0;

            // convert image to greyscale
            byte[] buffer = new byte[size];

            for ( int i = 0; i < size; i++, vgaPixPtr++ ) {
                // In Format32bppArgb the low byte is blue, then green, then red; grey = (B + 2G +
                // R) / 4, e.g. white gives (255 + 510 + 255) >> 2 = 255, so the result always fits
                // a byte and alpha is dropped.
                byte pixel = (byte) ( ( ( *vgaPixPtr & 0xFF ) + ( ( *vgaPixPtr >> 8) & 0xFF ) * 2 + ( ( *vgaPixPtr >> 16 ) & 0xFF ) ) >> 2 );
                buffer[i] = pixel;
            }

            // apply ditehring
            if ( bd.Stride < 0 ) {
                // With a negative stride the row counter runs from the last row upward while ptr
                // still walks the buffer forward, and the next-row neighbours are addressed one
                // buffer row back (ptr - width).
                for ( int y = height - 1, ptr = 0; y >= 0; y-- ) {
                    for ( int x = 0; x < width; x++, ptr++ ) {
                        sbyte error;

                        if ( buffer[ptr] >= Threshold ) {
                            // Error is the old value minus the chosen level: 200 becomes 255 with
                            // error -55, and 90 becomes 0 with error 90.
                            error = (sbyte) ( buffer[ptr] - 0xFF );
                            buffer[ptr] = 0xFF;
                        } else {
                            error = (sbyte) buffer[ptr];
                            buffer[ptr] = 0;
                        }

                        int value;

                        if ( x < width - 1 ) {
                            // The right neighbour gets 7/16 of the error through a multiply and an
                            // arithmetic shift, which rounds toward negative infinity: error -55
                            // gives -385 >> 4 = -25. Each sum is clamped to 0..255 before it is
                            // stored back.
                            value = buffer[ptr + 1] + ( error * 7 >> 4 );
                            if ( value > 255 ) value = 255;
                            else value = ( value < 0 ) ? 0 : value;
                            buffer[ptr + 1] = (byte) value;
                        }

                        if ( y < height - 1 ) {
                            value = buffer[ptr - width] + ( error * 5 >> 4 );
                            if ( value > 255 ) value = 255;
                            else value = ( value < 0 ) ? 0 : value;
                            buffer[ptr - width] = (byte) value;

                            if ( x > 0 ) {
                                value = buffer[ptr - width - 1] + ( error * 3 >> 4 );
                                if ( value > 255 ) value = 255;
                                else value = ( value < 0 ) ? 0 : value;
                                buffer[ptr - width - 1] = (byte) value;
                            }
                            if ( x < width - 1 ) {
                                value = buffer[ptr + 1 - width] + ( error >> 4 );
                                if ( value > 255 ) value = 255;
                                else value = ( value < 0 ) ? 0 : value;
                                buffer[ptr + 1 - width] = (byte) value;
                            }
                        }
                    }
                }
            } else {
                for ( int y = 0, ptr = 0; y < height; y++ ) {
                    for ( int x = 0; x < width; x++, ptr++ ) {
                        sbyte error;

                        if ( buffer[ptr] >= Threshold ) {
                            error = (sbyte) ( buffer[ptr] - 0xFF );
                            buffer[ptr] = 0xFF;
                        } else {
                            error = (sbyte) buffer[ptr];
                            buffer[ptr] = 0;
                        }

                        int value;

                        if ( x < width - 1 ) {
                            value = buffer[ptr + 1] + ( error * 7 >> 4 );
                            if ( value > 255 ) value = 255;
                            else value = ( value < 0 ) ? 0 : value;
                            buffer[ptr + 1] = (byte) value;
                        }

                        // The row below gets 5/16 straight down, 3/16 to the left and 1/16 to the
                        // right; the x and y guards keep every index inside the buffer at the
                        // right, left and bottom edges.
                        if ( y < height - 1 ) {
                            value = buffer[ptr + width] + ( error * 5 >> 4 );
                            if ( value > 255 ) value = 255;
                            else value = ( value < 0 ) ? 0 : value;
                            buffer[ptr + width] = (byte) value;

                            if ( x > 0 ) {
                                value = buffer[ptr + width - 1] + ( error * 3 >> 4 );
                                if ( value > 255 ) value = 255;
                                else value = ( value < 0 ) ? 0 : value;
                                buffer[ptr + width - 1] = (byte) value;
                            }
                            if ( x < width - 1 ) {
                                value = buffer[ptr + width + 1] + ( error >> 4 );
                                if ( value > 255 ) value = 255;
                                else value = ( value < 0 ) ? 0 : value;
                                buffer[ptr + width + 1] = (byte) value;
                            }
                        }
                    }
                }
            }

            // copy to result image
            vgaPixPtr = (int*) bd.Scan0;
            // Each buffer byte is copied into R, G and B with alpha forced to 0xFF; unchecked lets
            // the 0xFF000000 literal wrap to a negative int.
            for ( int i = 0; i < size; i++, vgaPixPtr++ ) {
               *vgaPixPtr = unchecked( (int) 0xFF000000 | ( buffer[i] << 16 ) | ( buffer[i] << 8 ) | buffer[i] );
            }

            img.UnlockBits( bd );
        }
    }
}
