/* Stand-in for the maker's native billiards physics library PhysicsPort (DllImport "PhysicsPort" in
   src/Modules/Table/Model/PhysicsEngineWrapper.cs and BallModel.cs). No billiards physics: it keeps the ball
   positions it is given and hands them back; a strike moves the struck ball along the shot direction by a
   distance growing with the force (DIST_PER_FORCE metres per unit), easing out over the simulation steps and
   stopping at the cushion (one band hit). Balls never collide and are never pocketed.
   Units: metres, origin at the table centre, table size by table_type (0 7ft, 1 9ft, 2 snooker).
   Positions: {"ball_count":n,"balls":[{"x":..,"y":..,"on_table":1} | {"under_table":1}, ...]}. */
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_BALLS 32
#define DIST_PER_FORCE 8.0
#define STEPS_PER_METRE 400.0

typedef struct { double x, y; int under, bands; } Ball;

static Ball balls[MAX_BALLS];
static int count;
static double half_w = 0.99, half_h = 0.495, radius = 0.028575;
static int shot_ball = -1, shot_bands, moving, band_at_end;
static double sx, sy, dx, dy, dist, travel, steps, shot_force;
static char out[8192];

static int find_num(const char *s, const char *end, const char *key, double *v)
{
	char k[32];
	const char *p;
	snprintf(k, sizeof k, "\"%s\"", key);
	p = strstr(s, k);
	if (!p || p >= end) return 0;
	p = strchr(p + strlen(k), ':');
	if (!p) return 0;
	*v = strtod(p + 1, NULL);
	return 1;
}

static int append_ball(int n, int i)
{
	if (balls[i].under)
		return n + snprintf(out + n, sizeof out - n, "%s{\"under_table\":1}", i ? "," : "");
	return n + snprintf(out + n, sizeof out - n, "%s{\"x\":%.10g,\"y\":%.10g,\"on_table\":1}", i ? "," : "", balls[i].x, balls[i].y);
}

static int append_balls(int n)
{
	int i;
	n += snprintf(out + n, sizeof out - n, "\"ball_count\":%d,\"balls\":[", count);
	for (i = 0; i < count; i++) n = append_ball(n, i);
	return n + snprintf(out + n, sizeof out - n, "]}");
}

void init_table(int game_type, int table_type, int game_mode)
{
	static const double sizes[3][3] = { { 1.98, 0.99, 0.028575 }, { 2.54, 1.27, 0.028575 }, { 3.569, 1.778, 0.02625 } };
	int t = table_type >= 0 && table_type < 3 ? table_type : 0;
	half_w = sizes[t][0] / 2;
	half_h = sizes[t][1] / 2;
	radius = sizes[t][2];
	count = 0;
	shot_ball = -1;
	moving = 0;
}

int set_ball_positions(const char *data)
{
	const char *p = strstr(data, "\"balls\""), *end;
	double v;
	count = 0;
	if (!p || !(p = strchr(p, '['))) return 0;
	while (count < MAX_BALLS && (p = strpbrk(p + 1, "{]")) && *p == '{' && (end = strchr(p, '}'))) {
		Ball *b = &balls[count++];
		memset(b, 0, sizeof *b);
		find_num(p, end, "x", &b->x);
		find_num(p, end, "y", &b->y);
		b->under = find_num(p, end, "under_table", &v) && v != 0;
		p = end;
	}
	return count;
}

int GetBallsCount(void) { return count; }

const char *get_ball_positions(void)
{
	append_balls(snprintf(out, sizeof out, "{"));
	return out;
}

const char *get_ball_logic(void)
{
	append_balls(snprintf(out, sizeof out, "{\"ball_id\":%d,\"band_hits\":%d,", shot_ball, shot_bands));
	return out;
}

double get_world_scale(void) { return 1.0; }

static const char *shoot(double alpha, double angle, double x, double y, double force, double spin_force, int ball_id)
{
	double limit = 1e9;
	Ball *b;
	snprintf(out, sizeof out, "{\"alpha\":%.10g,\"ang\":%.10g,\"ball_hit_x\":%.10g,\"ball_hit_y\":%.10g,\"force\":%.10g,\"spin_force\":%.10g,\"ball_id\":%d,\"hit\":1}",
		alpha, angle, x, y, force, spin_force, ball_id);
	shot_bands = 0;
	shot_ball = ball_id;
	moving = 0;
	if (ball_id < 0 || ball_id >= count || balls[ball_id].under || force <= 0) return out;
	b = &balls[ball_id];
	sx = b->x; sy = b->y;
	dx = cos(alpha); dy = sin(alpha);
	if (dx > 1e-9) limit = fmin(limit, (half_w - radius - sx) / dx);
	if (dx < -1e-9) limit = fmin(limit, (-half_w + radius - sx) / dx);
	if (dy > 1e-9) limit = fmin(limit, (half_h - radius - sy) / dy);
	if (dy < -1e-9) limit = fmin(limit, (-half_h + radius - sy) / dy);
	dist = DIST_PER_FORCE * force;
	travel = fmax(0, fmin(dist, limit));
	band_at_end = dist > limit;
	steps = ceil(STEPS_PER_METRE * dist) + 1;
	shot_force = force;
	moving = 1;
	return out;
}

const char *strike(double alpha, double angle, double x, double y, double force, double spin_force, int ball_id, int game_id, int game_move_id)
{
	return shoot(alpha, angle, x, y, force, spin_force, ball_id);
}

void strike_raw(const char *data)
{
	const char *end = data + strlen(data);
	double alpha = 0, angle = 0, x = 0, y = 0, force = 0, spin = 0, id = 0;
	find_num(data, end, "alpha", &alpha);
	find_num(data, end, "ang", &angle);
	find_num(data, end, "ball_hit_x", &x);
	find_num(data, end, "ball_hit_y", &y);
	find_num(data, end, "force", &force);
	find_num(data, end, "spin_force", &spin);
	find_num(data, end, "ball_id", &id);
	shoot(alpha, angle, x, y, force, spin, (int)id);
}

int simulate_step(int step)
{
	Ball *b;
	double t, s;
	if (!moving) return 1;
	b = &balls[shot_ball];
	t = fmin(1.0, (step + 1) / steps);
	s = dist * (1 - (1 - t) * (1 - t));
	if (s >= travel || t >= 1.0) {
		s = travel;
		moving = 0;
		if (band_at_end) {
			b->bands++;
			shot_bands++;
		}
	}
	b->x = sx + dx * s;
	b->y = sy + dy * s;
	return !moving;
}

void stop_simulation(void) { moving = 0; }

const char *add_external_params(const char *data, int game_id, int game_move_id)
{
	int n = snprintf(out, sizeof out, "%s", data);
	while (n > 0 && out[n - 1] != '}') n--;
	if (n == 0) return out;
	for (n--; n > 0 && isspace((unsigned char)out[n - 1]); n--);
	if (!strstr(data, "\"game_id\""))
		n += snprintf(out + n, sizeof out - n, "%s\"game_id\":%d", out[n - 1] == '{' ? "" : ",", game_id);
	if (!strstr(data, "\"game_move_id\""))
		n += snprintf(out + n, sizeof out - n, "%s\"game_move_id\":%d", out[n - 1] == '{' ? "" : ",", game_move_id);
	snprintf(out + n, sizeof out - n, "}");
	return out;
}

/* BallModel.cs */

static int valid(int id) { return id >= 0 && id < count; }

const char *ball_set_position(int id, double x, double y)
{
	if (valid(id)) {
		balls[id].x = x;
		balls[id].y = y;
		balls[id].under = 0;
	}
	snprintf(out, sizeof out, "{\"ball_id\":%d,\"x\":%.10g,\"y\":%.10g}", id, x, y);
	return out;
}

int ball_set_position_raw(const char *data)
{
	const char *end = data + strlen(data);
	double id, x = 0, y = 0;
	if (!find_num(data, end, "ball_id", &id) || !valid((int)id)) return 0;
	find_num(data, end, "x", &x);
	find_num(data, end, "y", &y);
	ball_set_position((int)id, x, y);
	return 1;
}

double ball_get_x(int id) { return valid(id) ? balls[id].x : 0; }
double ball_get_y(int id) { return valid(id) ? balls[id].y : 0; }
double ball_get_size(int id) { return 2 * radius; }
int is_out(int id) { return 0; }
int is_under_table(int id) { return valid(id) && balls[id].under; }
int is_eliminated(int id) { return valid(id) && balls[id].under; }
int is_in_hole_area(int id) { return 0; }
int is_in_hole_area_bottom(int id) { return 0; }
int is_moving_down(int id) { return 0; }
void update_rotation(int id) { }
double get_orientation_component(int id, int i, int j) { return i == j ? 1 : 0; }
int ball_get_hit_ball_count(int id) { return 0; }
int ball_get_hit_band_count(int id) { return valid(id) ? balls[id].bands : 0; }
double ball_get_collision_impulse(int id) { return id == shot_ball ? shot_force : 0; }

double move_ball_to_table(int id)
{
	if (valid(id)) balls[id].under = 0;
	return ball_get_x(id);
}
