/* Stand-in for ImageProcessDll.dll, the image library that turns pictures black and white for
 * printing. Reads the source PNG, writes the result as a PNG (libpng), and answers as its callers
 * expect: 0 done, -1 the source can't be read, -2 the result can't be made or written. Transparent
 * pixels count as white paper. The callers build Windows paths ('\\' between folders) and save
 * and load the pictures with System.Drawing, which under Mono takes such a path as it is written;
 * so does this library, and a source not found so is looked for with '/' for each '\\', as Mono's
 * file functions do (MONO_IOMAP). Built by stubs/native/Native.targets (linked with -lpng). */
#include <png.h>
#include <stdlib.h>
#include <string.h>
#include "unix_path.h"

static unsigned char *read_gray(const char *path, int *width, int *height)
{
    png_image image;
    memset(&image, 0, sizeof image);
    image.version = PNG_IMAGE_VERSION;
    if (!png_image_begin_read_from_file(&image, path))
    {
        char *mapped = unix_path(path);
        memset(&image, 0, sizeof image);
        image.version = PNG_IMAGE_VERSION;
        int opened = mapped != NULL && png_image_begin_read_from_file(&image, mapped);
        free(mapped);
        if (!opened)
            return NULL;
    }
    image.format = PNG_FORMAT_RGBA;
    unsigned char *rgba = malloc(PNG_IMAGE_SIZE(image));
    if (rgba == NULL || !png_image_finish_read(&image, NULL, rgba, 0, NULL))
    {
        png_image_free(&image);
        free(rgba);
        return NULL;
    }
    int n = image.width * image.height;
    unsigned char *gray = malloc(n);
    for (int i = 0; gray != NULL && i < n; i++)
    {
        const unsigned char *p = rgba + 4 * i;
        int lum = (299 * p[0] + 587 * p[1] + 114 * p[2]) / 1000;
        gray[i] = (unsigned char)((lum * p[3] + 255 * (255 - p[3])) / 255);
    }
    free(rgba);
    *width = image.width;
    *height = image.height;
    return gray;
}

static int write_gray(const char *path, const unsigned char *gray, int width, int height)
{
    png_image image;
    memset(&image, 0, sizeof image);
    image.version = PNG_IMAGE_VERSION;
    image.width = width;
    image.height = height;
    image.format = PNG_FORMAT_GRAY;
    return png_image_write_to_file(&image, path, 0, gray, 0, NULL) ? 0 : -2;
}

/* Black where the grey is below the threshold. */
static void threshold_gray(unsigned char *gray, int n, double threshold)
{
    for (int i = 0; i < n; i++)
        gray[i] = gray[i] < threshold ? 0 : 255;
}

/* processType 1: ordered (4x4 Bayer), 2: Floyd-Steinberg, 3 (or other): threshold. With isCrop
 * the white margins are cut off, leaving the black content. */
int ImageCropBinaryDitherProcess(const char *strPath, const char *strDestPath, int isCrop, int processType, int threshold)
{
    static const int bayer[4][4] = { { 0, 8, 2, 10 }, { 12, 4, 14, 6 }, { 3, 11, 1, 9 }, { 15, 7, 13, 5 } };
    int w, h;
    unsigned char *gray = read_gray(strPath, &w, &h);
    if (gray == NULL)
        return -1;
    if (processType == 1)
    {
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
                gray[y * w + x] = gray[y * w + x] * 16 < (bayer[y % 4][x % 4] * 2 + 1) * 128 ? 0 : 255;
    }
    else if (processType == 2)
    {
        int *error = calloc((size_t)w * h, sizeof(int));
        if (error == NULL)
        {
            free(gray);
            return -2;
        }
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
            {
                int i = y * w + x;
                int value = gray[i] + error[i] / 16;
                int out = value < threshold ? 0 : 255;
                int e = value - out;
                gray[i] = (unsigned char)out;
                if (x + 1 < w) error[i + 1] += e * 7;
                if (y + 1 < h)
                {
                    if (x > 0) error[i + w - 1] += e * 3;
                    error[i + w] += e * 5;
                    if (x + 1 < w) error[i + w + 1] += e;
                }
            }
        free(error);
    }
    else
        threshold_gray(gray, w * h, threshold);

    int left = 0, top = 0, right = w - 1, bottom = h - 1;
    if (isCrop)
    {
        left = w; top = h; right = -1; bottom = -1;
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
                if (gray[y * w + x] == 0)
                {
                    if (x < left) left = x;
                    if (x > right) right = x;
                    if (y < top) top = y;
                    if (y > bottom) bottom = y;
                }
        if (right < 0)
        {
            left = 0; top = 0; right = w - 1; bottom = h - 1;
        }
    }
    int cw = right - left + 1, ch = bottom - top + 1;
    for (int y = 0; y < ch; y++)
        memmove(gray + y * cw, gray + (y + top) * w + left, cw);
    int result = write_gray(strDestPath, gray, cw, ch);
    free(gray);
    return result;
}

/* Black and white by threshold. */
int ImageProcessColor(const char *strPath, const char *strDestPath, double threshold)
{
    int w, h;
    unsigned char *gray = read_gray(strPath, &w, &h);
    if (gray == NULL)
        return -1;
    threshold_gray(gray, w * h, threshold);
    int result = write_gray(strDestPath, gray, w, h);
    free(gray);
    return result;
}

/* The picture placed on a white canvas of canvasWidth x canvasHeight pixels: type 1 top left,
 * 2 top right, 3 bottom left, 4 bottom right, 5 centre; what falls outside is cut off. */
int ImageSortProcess(const char *strPath, const char *strDestPath, int canvasWidth, int canvasHeight, int type)
{
    int w, h;
    if (canvasWidth <= 0 || canvasHeight <= 0)
        return -2;
    unsigned char *gray = read_gray(strPath, &w, &h);
    if (gray == NULL)
        return -1;
    unsigned char *canvas = malloc((size_t)canvasWidth * canvasHeight);
    if (canvas == NULL)
    {
        free(gray);
        return -2;
    }
    memset(canvas, 255, (size_t)canvasWidth * canvasHeight);
    int ox = (type == 2 || type == 4) ? canvasWidth - w : type == 5 ? (canvasWidth - w) / 2 : 0;
    int oy = (type == 3 || type == 4) ? canvasHeight - h : type == 5 ? (canvasHeight - h) / 2 : 0;
    for (int y = 0; y < h; y++)
        for (int x = 0; x < w; x++)
            if (x + ox >= 0 && x + ox < canvasWidth && y + oy >= 0 && y + oy < canvasHeight)
                canvas[(y + oy) * canvasWidth + x + ox] = gray[y * w + x];
    int result = write_gray(strDestPath, canvas, canvasWidth, canvasHeight);
    free(canvas);
    free(gray);
    return result;
}
