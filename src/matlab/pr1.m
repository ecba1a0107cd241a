function dx = pr1(t, x)
% PR1 Rate of change of the level of a tank fed at a constant rate and
% draining through an opening at its bottom (Torricelli).
%   t  - time (s); not used, the inflow is constant
%   x  - level or levels (m)
%   dx - rate of change of each level (m/s)
A = 1;      % cross-section (m^2)
a = 0.01;   % opening (m^2)
q = 0.05;   % inflow (m^3/s)
g = 9.81;   % gravity (m/s^2)
dx = (q - a * sqrt(2 * g * x)) / A;
end
