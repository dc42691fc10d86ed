/* Stand-in for the LiquidFun plug-in's native library: answers the two contact-listener calls
   that src/LPAPIContacts.cs makes. No world is simulated, so the buffer holds zero contacts. */
#include <stdlib.h>

static int contact_buffer[1] = { 0 };   /* [0]: the number of contacts that follow */

void *SetContactListener(void *world)
{
	(void)world;
	return calloc(1, sizeof(int));
}

void *UpdateContactListener(void *listener)
{
	(void)listener;
	return contact_buffer;
}
