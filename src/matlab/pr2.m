function dx = pr2(t, x)
% PR2 Rates of change of the levels of two tanks: the first, fed at a
% constant rate, drains into the second one below it (Torricelli).
%   t  - time (s); not used, the inflow is constant
%   x  - levels [h1; h2] (m)
%   dx - rates of change [dh1; dh2] (m/s), a 2x1 column
A1 = 1;     % first tank's cross-section (m^2)
a1 = 0.01;  % first tank's opening (m^2)
q = 0.05;   % inflow (m^3/s)
A2 = 0.5;   % second tank's cross-section (m^2)
a2 = 0.008; % second tank's opening (m^2)
g = 9.81;   % gravity (m/s^2)
out1 = a1 * sqrt(2 * g * x(1));
out2 = a2 * sqrt(2 * g * x(2));
dx = [(q - out1) / A1; (out1 - out2) / A2];
end
